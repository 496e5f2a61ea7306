/*
 * Shows one kind of store-room box, keyed by the boxBagItemId read from the skin: its name, how
 * many the player holds, and a countdown for the first box after sorting. While shown, it listens
 * for box-update messages to recount and runs a timer task that redraws the countdown; hiding
 * removes both. Clicking the button queues the archery store view with this box id.
 */
using ALPackage;
using GS2GC.p210_StoreOp;
using FENTEDOR.CustomUI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndStoreRoomBoxItem : NPGGUISubWndCustom
    {
        public GameObject goItem;
        public TextEx name;
        public TextEx time;
        public TextEx count;
        public Image icon;
        public GameObject btnClick;

        public int boxBagItemId;

        private List<StoreRoomBox> _m_boxList = new List<StoreRoomBox>();

        private NPMonoTaskTimerAction _m_refreshBoxTimerTask;

        public GUIWndStoreRoomBoxItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            this.initWnd();
        }
        protected override void _onShowWnd()
        {
            // Registration, refresh and timer start happen on every show, and _onHideWnd reverses
            // them, so each show should be matched by a hide.
            WinMsg.RegisterMsg(WinMsgType.WMSG_ON_SROREROOM_BOX_UPDATE, _onBoxUpdate);

            _refresh();

            _initUpdateTask();
        }

        protected override void _onHideWnd()
        {
            WinMsg.UnregisterMsg(WinMsgType.WMSG_ON_SROREROOM_BOX_UPDATE, _onBoxUpdate);

            _discardUpdateTask();
        }
        protected override void _onReset()
        {
        }
        protected override void _onDiscard()
        {
        }
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            goItem = this.wnd.GetSingleProperty("goItem") as GameObject;
            name = this.wnd.GetSingleProperty("name") as TextEx;
            time = this.wnd.GetSingleProperty("time") as TextEx;
            count = this.wnd.GetSingleProperty("count") as TextEx;
            icon = this.wnd.GetSingleProperty("icon") as Image;
            btnClick = this.wnd.GetSingleProperty("btnClick") as GameObject;
            boxBagItemId = this.wnd.GetSingleIntProperty("boxBagItemId");

            MGUtil.combineBtnClick(btnClick, _onClickSelect, false);
        }

        private void _initUpdateTask()
        {
            // Discarding first keeps at most one timer task alive if show runs again without a
            // hide in between.
            _discardUpdateTask();

            if (this.wnd != null)
            {
                _m_refreshBoxTimerTask = NPMonoTaskTimerAction.makeFrameTask(_refreshTime, 1f);
            }           
        }

        private void _discardUpdateTask()
        {
            if(_m_refreshBoxTimerTask != null)
            {
                _m_refreshBoxTimerTask.discard();
            }
            _m_refreshBoxTimerTask = null;
        }

        private void _onClickSelect(GameObject _go)
        {
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_store_view", EALUIWndLayer.TOP, boxBagItemId, 0));
        }

        private void _onBoxUpdate(params object[] _args)
        {
            _refresh();
        }

        private void _refresh()
        {
            if(_m_boxList == null)
            {
                _m_boxList = new List<StoreRoomBox>();
            }
            // The list is rebuilt from scratch each time, so boxes no longer returned by
            // storeRoomBoxComp drop out of both the count and the countdown.
            _m_boxList.Clear();

            this.name.setLabelTxt(NPGCommon.getItemName(CommonEnum.EItemType.ITEM_BOX, boxBagItemId));

            NPPlayer.instance.storeRoomBoxComp.getBoxList(boxBagItemId, _m_boxList);

            // After sorting with StoreRoomBox.sortByLeftTime, _refreshTime reads only element 0,
            // and that box's countdown is the one shown.
            _m_boxList.Sort(StoreRoomBox.sortByLeftTime);

            if(_m_boxList.Count == 0)
            {
                this.count.setLabelTxt(0);
                return;
            }

            this.count.setLabelTxt(_m_boxList.Count);
        }

        private void _refreshTime()
        {
            if(_m_boxList == null 
                || _m_boxList.Count == 0 
                || _m_boxList[0] == null)
            {
                // With no boxes, the countdown text is hidden rather than showing zero.
                time.setGameObjEnable(false);
                return;
            }

            time.setGameObjEnable(true);

            // leftLifeTime is compared with realtimeSinceStartup in whole seconds. For example, a
            // box with leftLifeTime 3700 read 100 seconds after startup shows 3600 seconds.
            long timeLeft = _m_boxList[0].leftLifeTime - (long)Time.realtimeSinceStartup;

            time.setLabelTxt(TimeUtil.SecondsToTime_hms((float)timeLeft));
        }
    }
}
