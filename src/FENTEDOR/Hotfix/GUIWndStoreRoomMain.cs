/*
 * Runs the store-room screen, which its factory builds from an asset path and object name. On init
 * it wraps each non-null box skin and need-item skin in box and key rows, plus a body display
 * widget. On show it shows these, fills each key row with the need_item of the box row at the same
 * index, and requests the overdue list for all box ids from storeRoomBoxComp. Time-out messages
 * pop one message listing lost boxes, and time-request messages schedule a delayed overdue request
 * that is dropped if the screen is shown or hidden in the meantime.
 */
using ALPackage;
using Common;
using FENTEDOR.CustomUI;
using GS2GC.p210_StoreOp;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Lets the window system build the screen from asset path, object name and layer; the
    /// constructor's SAME layer default applies only to direct construction.
    /// </summary>
    public class GUIWndStoreRoomMain_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndStoreRoomMain(_assetPath, _objName, _layer);
        }
    }
    public class GUIWndStoreRoomMain : NPGGUIWndCustom
    {
        //sorted child properties
        public GGUIMonoCommonBodyTdShow monoTDShow;
        public GUIMonoSkin[] needItemList;
        public GUIMonoSkin[] boxItemList;

        private List<GUIWndStoreRoomBoxItem> _m_boxItemList;
        private List<GUIWndStoreRoomKeyItem> _m_keyItemList;
        private GGUIWndCommonBodyTdShow _m_wBodyAndBGWnd;

        /// <summary>
        /// Bumped on every show and hide. A delayed request captures the value and runs only if it
        /// is unchanged, so requests scheduled before a hide or re-show are dropped.
        /// </summary>
        private long _m_lOpSerialize;

        public GUIWndStoreRoomMain(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.SAME) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }
        protected override void _onShowWnd(object _customParam)
        {
            _m_lOpSerialize++;

            WinMsg.RegisterMsg(WinMsgType.WMSG_ON_SROREROOM_BOX_TIME_OUT, _onBoxTimeOut);
            WinMsg.RegisterMsg(WinMsgType.WMSG_ON_SROREROOM_BOX_TIME_REQ, _onBoxTimeReq);

            if (_m_boxItemList != null)
            {
                foreach (GUIWndStoreRoomBoxItem item in _m_boxItemList)
                {
                    if(item != null)
                    {
                        item.showWnd();
                    }
                }
            }

            if(_m_keyItemList != null)
            {
                for (int i = 0; i < _m_keyItemList.Count; i++) 
                {
                    if (_m_keyItemList[i] != null)
                    {
                        _m_keyItemList[i].showWnd();
                        // Key rows are paired with box rows by list index, so need-item skins must
                        // be ordered like box skins. The box's storeRoomBoxRef need_item supplies
                        // the key row's item.
                        StoreRoomBoxRefObj storeRoomBoxRef = GRefdataCoreMgr.instance.storeRoomBoxRefCore.getRef(_m_boxItemList[i].boxBagItemId);
                        if(storeRoomBoxRef != null)
                        {
                            _m_keyItemList[i].setInfo(storeRoomBoxRef.need_item);
                        }
                    }
                }
            }

            if(_m_wBodyAndBGWnd != null)
            {
                _m_wBodyAndBGWnd.showWnd();
            }

            if (_m_boxItemList != null)
            {
                // Ids come from the box rows, so the overdue request covers exactly the boxes this
                // screen shows. _onBoxTimeOut expects a GS2GC_210_005_RetOverdueList as its first
                // message argument.
                List<long> idList = new List<long>();
                foreach (GUIWndStoreRoomBoxItem item in _m_boxItemList)
                {
                    if (item != null)
                    {
                        idList.Add(item.boxBagItemId);
                    }
                }

                NPPlayer.instance.storeRoomBoxComp.ReqOverdueList(idList);
            }
        }
        protected override void _onHideWndMG()
        {
            // Incrementing here cancels any delayed overdue request queued by _onBoxTimeReq while
            // the screen was shown.
            _m_lOpSerialize++;

            WinMsg.UnregisterMsg(WinMsgType.WMSG_ON_SROREROOM_BOX_TIME_OUT, _onBoxTimeOut);
            WinMsg.UnregisterMsg(WinMsgType.WMSG_ON_SROREROOM_BOX_TIME_REQ, _onBoxTimeReq);

            if (_m_boxItemList != null)
            {
                foreach (GUIWndStoreRoomBoxItem item in _m_boxItemList)
                {
                    if (item != null)
                    {
                        item.hideWnd();
                    }
                }
            }

            if (_m_keyItemList != null)
            {
                foreach (GUIWndStoreRoomKeyItem item in _m_keyItemList)
                {
                    if (item != null)
                    {
                        item.hideWnd();
                    }
                }
            }

            if (_m_wBodyAndBGWnd != null)
            {
                _m_wBodyAndBGWnd.hideWnd();
            }
        }
        protected override void _onReset()
        {

            if (_m_wBodyAndBGWnd != null)
            {
                _m_wBodyAndBGWnd.resetWnd();
            }
        }
        protected override void _onDiscard()
        {
            if (_m_boxItemList != null)
            {
                foreach (GUIWndStoreRoomBoxItem item in _m_boxItemList)
                {
                    if (item != null)
                    {
                        item.discard();
                    }
                }
                // Clearing after discard leaves the lists empty, so a later show or hide finds no
                // rows to touch.
                _m_boxItemList.Clear();
            }

            if (_m_keyItemList != null)
            {
                foreach (GUIWndStoreRoomKeyItem item in _m_keyItemList)
                {
                    if (item != null)
                    {
                        item.discard();
                    }
                }
                _m_keyItemList.Clear();
            }

            if(_m_wBodyAndBGWnd != null)
            {
                _m_wBodyAndBGWnd.discard();
            }
            _m_wBodyAndBGWnd = null;
        }
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            // Child widgets are looked up by property name. A missing array leaves the matching
            // row list empty, and a missing monoTDShow leaves the body wrapper null, which later
            // steps check for.
            this.monoTDShow = this.wnd.GetSingleProperty("monoTDShow") as GGUIMonoCommonBodyTdShow;
            this.needItemList = this.wnd.GetMultipleProperty("needItemList", typeof(GUIMonoSkin)) as GUIMonoSkin[];
            this.boxItemList = this.wnd.GetMultipleProperty("boxItemList", typeof(GUIMonoSkin)) as GUIMonoSkin[];

            this._m_boxItemList = new List<GUIWndStoreRoomBoxItem>();
            this._m_keyItemList = new List<GUIWndStoreRoomKeyItem>();

            if(boxItemList != null)
            {
                foreach (GUIMonoSkin item in boxItemList)
                {
                    if(null == item)
                    {
                        continue;
                    }

                    GUIWndStoreRoomBoxItem _wnd = new GUIWndStoreRoomBoxItem(item);

                    // Rows are shown as soon as they are built, and _onShowWnd shows them again
                    // along with the body widget.
                    _wnd.showWnd();

                    _m_boxItemList.Add(_wnd);
                }
            }

            if (needItemList != null)
            {
                foreach (GUIMonoSkin item in needItemList)
                {
                    if (null == item)
                    {
                        continue;
                    }

                    GUIWndStoreRoomKeyItem _wnd = new GUIWndStoreRoomKeyItem(item);

                    _wnd.showWnd();

                    _m_keyItemList.Add(_wnd);
                }
            }

            if (null != monoTDShow)
            {
                this._m_wBodyAndBGWnd = new GGUIWndCommonBodyTdShow(monoTDShow);
            }
        }

        private void _onBoxTimeOut(params object[] _args)
        {
            if(_args == null || _args.Length == 0)
            {
                return;
            }

            GS2GC_210_005_RetOverdueList retMsg = _args[0] as GS2GC_210_005_RetOverdueList;

            // An empty or missing overdue list shows no message.
            if(retMsg.getOverdueInfoList() == null || retMsg.getOverdueInfoList().Count == 0)
            {
                return;
            }

            string lostTxt = string.Empty;
            foreach (Store_overdue_info info in retMsg.getOverdueInfoList())
            {
                if(info == null)
                {
                    continue;
                }

                // Adds one translated line per non-null overdue entry, filled with its count and
                // the box item name and followed by a newline. All lines go into a single
                // one-button message.
                lostTxt += WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_boxLose_tip", info.getItemCount(), NPGCommon.getItemName(CommonEnum.EItemType.ITEM_BOX, info.getItemId()));
                lostTxt += "\n";
            }


            MesMgr.instance.showOneBtnMes(lostTxt, WCGSingleton<TextTranslate>.instance.getLanguage("#1_ok"));
        }

        private void _onBoxTimeReq(params object[] _args)
        {
            // Before init, the row list is null and no request is scheduled.
            if(_m_boxItemList == null)
            {
                return;
            }

            // The serial is copied now and compared inside the delayed action, because the field
            // may change before the action runs.
            long OpSerialize = _m_lOpSerialize;

            MGTask.doInUpdate(() =>
            {
                if(OpSerialize != _m_lOpSerialize)
                {
                    return;
                }

                // The id list is rebuilt when the action runs, from the rows present at that time.
                List<long> idList = new List<long>();
                foreach (GUIWndStoreRoomBoxItem item in _m_boxItemList)
                {
                    if (item != null)
                    {
                        idList.Add(item.boxBagItemId);
                    }
                }

                NPPlayer.instance.storeRoomBoxComp.ReqOverdueList(idList);

            }, 1f);


        }

    }
}
