/*
 * Shows the tame-horse gain record as a list of dated bars with one reward panel that opens under
 * the chosen bar. Showing the window sets the loading state, subscribes to the record response and
 * asks the tame-horse component for the list. The response handler unsubscribes again, returns the
 * previous bars to a pooled cache, and then either shows the empty state or builds one bar per day
 * in descending order and opens the first. Bar clicks arrive as a message; the handler toggles the
 * open bar and moves the reward container directly after it. The index stored on each bar is the
 * key back into the sorted data list, so bars and data must stay in the same order.
 */
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 已获得
    /// </summary>
    public class GUIWndTameHorseGainRecord : NPGGUIWndCustom
    {
        #region enum

        /// <summary>
        /// Each state enables one of the three GameObject groups and disables the other two; see
        /// _setWndState.
        /// </summary>
        private enum WndState
        {
            LOADING,
            EMPTY,
            NORMAL,
        }

        #endregion

        #region prop

        #region constructed

        public GUIMonoSkin prefabDateBar;
        public GUIMonoSkin monoItemContainer;

        public RectTransform transItemParent;

        public GameObject[] listLoadingShow;
        public GameObject[] listEmptyShow;
        public GameObject[] listNormalShow;

        #endregion

        /// <summary>
        /// Pool that hands out and takes back date bars, so a refresh reuses bars instead of
        /// building new ones.
        /// </summary>
        private GUIDateBarWndCache _m_cacheDateBar;
        /// <summary>
        /// Bars currently shown, in the same order as _m_listData; bar i was given index i.
        /// </summary>
        private List<GUIWndDateBar> _m_listDateBar;
        /// <summary>
        /// Open bar, or null when none is open; cleared on hide so the next show starts with
        /// nothing selected.
        /// </summary>
        private GUIWndDateBar _m_wCurSelect;
        /// <summary>
        /// Last received list after its in-place sort; indexed by a bar's barIndex to fill the
        /// reward container.
        /// </summary>
        private List<GainItemInDayInfo> _m_listData;
        /// <summary>
        /// Stays null when the skin has no monoItemContainer; selection still works then, but no
        /// rewards are shown.
        /// </summary>
        private GUIWndCommonItemContainer _m_wRewardContainer;

        /// <summary>
        /// Read through ModelUtil on each access rather than stored.
        /// </summary>
        private ActivityTameHorseComponent _m_compTameHorse
        {
            get { return ModelUtil.tameHorseComponent; }
        }

        #endregion

        public GUIWndTameHorseGainRecord(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.E_UI_WND_LAYER_TOP_THIRD) : base(_monoAssetPath, _monoObjName, _layer)
        {
            _m_cacheDateBar = new GUIDateBarWndCache(4, 20);
            _m_listDateBar = new List<GUIWndDateBar>();
        }

        #region life cycle

        protected override void _onShowWnd(object _customParam)
        {
            // The response message is not registered here but in _refreshWnd, only while a request
            // is pending.
            ALMsgSys.RegisterMsg((int)NPGMsgType.E_GAME_TAME_HORSE_SELECT_GAIN, new MsgRecAction(_onBarSelectBtnClick));

            _refreshWnd();
        }

        protected override void _onHideWndMG()
        {
            // The response is unregistered here too, for the case where the window is hidden
            // before the record list arrives.
            ALMsgSys.UnregisterMsg((int)NPGMsgType.E_GAME_TAME_HORSE_GAIN_RECORD_RSP, new MsgRecAction(_onGetGainRecordMsgTrigger));
            ALMsgSys.UnregisterMsg((int)NPGMsgType.E_GAME_TAME_HORSE_SELECT_GAIN, new MsgRecAction(_onBarSelectBtnClick));

            _m_wCurSelect = null;
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
            // Active bars are discarded directly and the cache afterwards, so both active and
            // pooled bars are released.
            for (int i = 0; i < _m_listDateBar.Count; i++)
            {
                _m_listDateBar[i].discard();
            }

            _m_listDateBar.Clear();

            if (_m_wRewardContainer != null)
            {
                _m_wRewardContainer.discard();
            }
            _m_wRewardContainer = null;

            _m_cacheDateBar.discard();

            _m_wCurSelect = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            #region geted prop

            // Properties are looked up by name on the skin; a missing one comes back null and the
            // checks below skip the parts that need it.
            prefabDateBar = wnd.GetSingleProperty("prefabDateBar") as GUIMonoSkin;
            monoItemContainer = wnd.GetSingleProperty("monoItemContainer") as GUIMonoSkin;

            transItemParent = wnd.GetSingleProperty("transItemParent") as RectTransform;

            listLoadingShow = wnd.GetMultipleProperty("listLoadingShow", typeof(GameObject)) as GameObject[];
            listEmptyShow = wnd.GetMultipleProperty("listEmptyShow", typeof(GameObject)) as GameObject[];
            listNormalShow = wnd.GetMultipleProperty("listNormalShow", typeof(GameObject)) as GameObject[];

            #endregion

            if (prefabDateBar != null)
            {
                _m_cacheDateBar.init(prefabDateBar);
            }

            if(monoItemContainer != null)
            {
                _m_wRewardContainer = new GUIWndCommonItemContainer(monoItemContainer);
            }
        }

        #endregion


        private void _refreshWnd()
        {
            _setWndState(WndState.LOADING);

            // Registered per request and removed again in _refreshGainList, so the handler is
            // subscribed only while an answer is outstanding.
            ALMsgSys.RegisterMsg((int)NPGMsgType.E_GAME_TAME_HORSE_GAIN_RECORD_RSP, new MsgRecAction(_onGetGainRecordMsgTrigger));

            _m_compTameHorse.reqGainRecordList();
        }

        private void _setWndState(WndState _state)
        {
            switch (_state)
            {
                case WndState.EMPTY:
                    {
                        ALUGUICommon.setGameObjEnable(listLoadingShow, false);
                        ALUGUICommon.setGameObjEnable(listNormalShow, false);
                        ALUGUICommon.setGameObjEnable(listEmptyShow, true);
                    }
                    break;
                case WndState.LOADING:
                    {
                        ALUGUICommon.setGameObjEnable(listEmptyShow, false);
                        ALUGUICommon.setGameObjEnable(listNormalShow, false);
                        ALUGUICommon.setGameObjEnable(listLoadingShow, true);
                    }
                    break;
                case WndState.NORMAL:
                    {
                        ALUGUICommon.setGameObjEnable(listLoadingShow, false);
                        ALUGUICommon.setGameObjEnable(listEmptyShow, false);
                        ALUGUICommon.setGameObjEnable(listNormalShow, true);
                    }
                    break;
            }
        }

        private void _refreshGainList(List<GainItemInDayInfo> _infoList)
        {
            // One-shot: stop listening as soon as the answer arrives.
            ALMsgSys.UnregisterMsg((int)NPGMsgType.E_GAME_TAME_HORSE_GAIN_RECORD_RSP, new MsgRecAction(_onGetGainRecordMsgTrigger));

            _m_listData = _infoList;

            #region old bar reset

            // Every old bar goes back to the pool before rebuilding; popItem below may hand the
            // same instances out again.
            for (int i = 0; i < _m_listDateBar.Count; i++)
            {
                _m_cacheDateBar.pushBackCacheItem(_m_listDateBar[i]);
            }

            _m_listDateBar.Clear();

            #endregion

            #region refresh list

            // Null and an empty list both end in the empty state, with no bars left in the list.
            if (_infoList == null || _infoList.Count == 0)
            {
                _setWndState(WndState.EMPTY);
            }
            else
            {
                _setWndState(WndState.NORMAL);

                // Sorts the received list in place; _m_listData refers to the same list, so later
                // barIndex lookups see the sorted order.
                _infoList.Sort(GainItemInDayInfoUtility.descendingSortOrder);

                GainItemInDayInfo tmpInfo = null;
                for (int i = 0; i < _infoList.Count; i++)
                {
                    tmpInfo = _infoList[i];
                    GUIWndDateBar tmpNewWnd = _m_cacheDateBar.popItem();
                    _m_listDateBar.Add(tmpNewWnd);
                    // Local position and scale are reset after reparenting so a recycled bar does
                    // not keep earlier values.
                    tmpNewWnd.rectTransform.SetParent(transItemParent);
                    tmpNewWnd.rectTransform.localPosition = Vector3.zero;
                    tmpNewWnd.rectTransform.localScale = Vector3.one;
                    tmpNewWnd.showWnd();
                    // The last argument i becomes the bar's barIndex, later used to read
                    // _m_listData[i].
                    tmpNewWnd.setShowData(tmpInfo.year, tmpInfo.month, tmpInfo.day, i);
                    //这是个神奇的API, 可以让这个物件动态排序 
                    tmpNewWnd.rectTransform.SetSiblingIndex(i);
                    // All bars start closed; the first is opened right after the loop through the
                    // same handler a click uses.
                    tmpNewWnd.setSelect(false);
                }

                // The list is non-empty in this branch, so bar 0 exists and is opened by default.
                _onBarSelectBtnClick(new object[] { _m_listDateBar[0] });
            }

            #endregion
        }

        /// <summary>
        /// Handler for the select message; _params[0] must be a GUIWndDateBar, since the cast
        /// throws on any other type.
        /// </summary>
        private void _onBarSelectBtnClick(params object[] _params)
        {
            if (_params == null || _params.Length == 0)
            {
                return;
            }

            var tmpParam = (GUIWndDateBar)_params[0];

            if (tmpParam == null)
            {
                return;
            }

            if (_m_wCurSelect != null)
            {
                _m_wCurSelect.setSelect(false);
            }


            //增加多次点击set状态的情况
            if(tmpParam == _m_wCurSelect)
            {
                // Second click on the already open bar: it was closed just above, so selection
                // becomes empty and the rewards are hidden.
                _m_wCurSelect = null;
            }
            else
            {
                _m_wCurSelect = tmpParam;
                _m_wCurSelect.setSelect(true);
            }


            if (_m_wRewardContainer != null)
            {
                if (_m_wCurSelect == null)
                {
                    _m_wRewardContainer.hideWnd();
                }
                else
                {
                    _m_wRewardContainer.showWnd();
                    // Example: opening bar 1 sets the container's sibling index to 2, directly
                    // after that bar when both share a parent.
                    _m_wRewardContainer.rectTransform.SetSiblingIndex(_m_wCurSelect.barIndex + 1);

                    _m_wRewardContainer.setShowData(_m_listData[_m_wCurSelect.barIndex].gainItemList);
                }
            }

            // Forces layout now so the bars below shift at once when the panel opens or closes.
            LayoutRebuilder.ForceRebuildLayoutImmediate(transItemParent);
        }

        private void _onGetGainRecordMsgTrigger(params object[] _params)
        {
            // The first parameter must be the record list; a null list leads to the empty state.
            _refreshGainList((List<GainItemInDayInfo>)_params[0]);
        }
    }
}
