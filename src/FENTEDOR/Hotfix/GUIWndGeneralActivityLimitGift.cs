/*
 * A sub-window for a timed daily gift: it shows the gift's reward items, a label with the claim
 * time window, and a marker for when the gift can be claimed. It refreshes whenever message 8001,
 * 8002 or 8003 arrives. On show it sends a tracking step, builds a pool of reward entries from
 * prefabItem and registers for those messages. Hide and discard return every entry to the pool and
 * discard the pool; hide also unregisters the messages and sends a closing tracking step. The
 * reward button asks the model to take the reward, and the receive button opens the cash store.
 */
namespace FENTEDOR.Hotfix
{
    using System.Collections.Generic;
    using ALPackage;
    using CustomUI;
    using UnityEngine;

    public class GUIWndGeneralActivityLimitGift : NPGGUIPrefabSubWndCustom
    {
        public GameObject btnReward;

        public GameObject btnReceive;

        public GameObject goCanReward;

        public TextEx txtShowTime;

        public RectTransform parentItem;

        /// <summary>
        /// Template that the reward entry pool clones; read from the window properties.
        /// </summary>
        public GUIMonoSkin prefabItem;

        /// <summary>
        /// Color strings passed to ViewUtil.GetColor for the time label: colorCanReward while the
        /// gift can be claimed, colorNormal otherwise.
        /// </summary>
        public string colorNormal;

        public string colorCanReward;

        /// <summary>
        /// Current gift from the model, replaced on each _refresh; null when no current gift
        /// exists, in which case the reward button does nothing.
        /// </summary>
        private OnTimeGiftInfo _m_onTimeGiftInfo;

        private GUIGeneralOnTimeRewardItemWndCache _m_cacheItem;

        private List<GUIWndOnTimeRewardItem> _m_itemWndList = new List<GUIWndOnTimeRewardItem>();

        public GUIWndGeneralActivityLimitGift(string _monoAssetPath, string _monoObjName, Transform _parent) : base(_monoAssetPath, _monoObjName, _parent)
        {

        }

        protected override void _onShowWndMG()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.RAMADAN_MAIN, "斋月活动主窗口", true);
            // A new pool is made on each show, with a minimum of 3 and a maximum of 100 entries,
            // and it is discarded again on hide.
            _m_cacheItem = new GUIGeneralOnTimeRewardItemWndCache(3, 100);
            _m_cacheItem.init(prefabItem);
            // Any of these three messages triggers a full _refresh; their arguments are ignored.
            ALMsgSys.RegisterMsg(8001, _onRefresh);
            ALMsgSys.RegisterMsg(8002, _onRefresh);
            ALMsgSys.RegisterMsg(8003, _onRefresh);
            _refresh();
        }

        protected override void _onHideWnd()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.RAMADAN_MAIN_CLOSE, "斋月活动主窗口退出", true);
            ALMsgSys.UnregisterMsg(8001, _onRefresh);
            ALMsgSys.UnregisterMsg(8002, _onRefresh);
            ALMsgSys.UnregisterMsg(8003, _onRefresh);
            // Entries are pushed back before the pool is discarded, and the list is cleared so the
            // next show starts empty.
            if (_m_itemWndList != null)
            {
                for (int i = 0; i < _m_itemWndList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_itemWndList[i]);
                }

                _m_itemWndList.Clear();
            }
            if (_m_cacheItem != null)
            {
                _m_cacheItem.discard();
            }
            // Because the list is cleared and the pool is nulled here, a later _onDiscard makes no
            // push-backs and skips the pool discard.
            _m_cacheItem = null;
        }

        protected override void _onReset()
        {

        }

        protected override void _onDiscard()
        {
            if (_m_itemWndList != null)
            {
                for (int i = 0; i < _m_itemWndList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_itemWndList[i]);
                }

                _m_itemWndList.Clear();
            }
            if (_m_cacheItem != null)
            {
                _m_cacheItem.discard();
            }
            _m_cacheItem = null;
        }

        private void _onRefresh(object[] _args)
        {
            _refresh();
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.btnReward = wnd.GetSingleProperty("btnReward") as GameObject;
            this.btnReceive = wnd.GetSingleProperty("btnReceive") as GameObject;
            this.goCanReward = wnd.GetSingleProperty("goCanReward") as GameObject;
            this.txtShowTime = wnd.GetSingleProperty("txtShowTime") as TextEx;
            this.parentItem = wnd.GetSingleProperty("parentItem") as RectTransform;
            this.prefabItem = wnd.GetSingleProperty("prefabItem") as GUIMonoSkin;
            this.colorNormal = wnd.GetSingleStringProperty("colorNormal");
            this.colorCanReward = wnd.GetSingleStringProperty("colorCanReward");
            MGUtil.combineBtnClick(btnReward, _onBtnReward, false);
            MGUtil.combineBtnClick(btnReceive, _onBtnReceive, false);
            
        }

        private void _onBtnReward(GameObject _go)
        {
            // Requests the reward only when a current gift exists, its reward time is open and it
            // is not yet taken; the handler does not refresh the window itself.
            if (this._m_onTimeGiftInfo == null)
            {
                return;
            }
            if (_m_onTimeGiftInfo.hasTakeReward)
            {
                return;
            }
            if (_m_onTimeGiftInfo.isCanRewardTime() && !_m_onTimeGiftInfo.hasTakeReward)
            {
                ModelUtil.generalOnTimeGiftComponent.ReqTakeReward(_m_onTimeGiftInfo.id);
            }
        }

        private void _onBtnReceive(GameObject _go)
        {
            // Queues the cash store node and then sends message 100001 with the argument 2000.
            NPGUIQueueMgr.instance.AddNode(new GQueueMainNodeCashStore(0L, null)); //打开充值商店 
            ALMsgSys.SendMsg(100001, new object[] { 2000 });
        }

        private void _refreshItemList(List<Common.Common_ItemInfo> _commonItemInfos, EOnTimeStatus _status)
        {
            // Rebuilds the item row from scratch. Example: with 5 entries shown and 3 new items,
            // all 5 go back to the pool and 3 are popped. The pool must exist, which holds for the
            // callers here since they run while the window is shown.
            if (this._m_itemWndList != null)
            {
                for (int i = 0; i < _m_itemWndList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_itemWndList[i]);
                }

                _m_itemWndList.Clear();
            }
            for (int i = 0; i < _commonItemInfos.Count; i++)
            {
                GUIWndOnTimeRewardItem item = _m_cacheItem.popItem();
                _m_itemWndList.Add(item);
                // Each entry is placed under parentItem at zero local position and unit scale,
                // then moved to the last sibling, so the on-screen order follows the item list.
                item.rectTransform.SetParent(parentItem);
                item.rectTransform.localPosition = Vector3.zero;
                item.rectTransform.localScale = Vector3.one;
                GameObject go = item.getGameObj();
                if (null != go && null != go.transform)
                {
                    go.transform.SetAsLastSibling();
                }
                item.showWnd();
                item.setInfo(_commonItemInfos[i], _status);
            }
        }

        private void _refresh()
        {
            _m_onTimeGiftInfo = ModelUtil.generalOnTimeGiftComponent.getCurInfo();
            // No current gift: the marker is hidden, the last gift's items (if any) are shown as
            // NORMAL, and the label shows either the activity-over tip or the next day's first
            // time window, in the normal color.
            if (_m_onTimeGiftInfo == null) // 没有当日的信息了
            {
                ALUGUICommon.setGameObjEnable(goCanReward, false);
                OnTimeGiftInfo lastInfo = ModelUtil.generalOnTimeGiftComponent.getLastInfo();
                if (lastInfo != null)
                {
                    _refreshItemList(lastInfo.itemList, EOnTimeStatus.NORMAL);
                }

                OnTimeGiftInfo nextDayInfo = ModelUtil.generalOnTimeGiftComponent.getNextDayFirstInfo();
                if (nextDayInfo == null)
                {
                    ALUGUICommon.setLabelTxt(txtShowTime, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_over_tip"));
                }
                else
                {
                    // The duration text, with start time, end time and server UTC offset, is built
                    // first and then inserted into the tomorrow tip.
                    string timerTemp = WCGSingleton<TextTranslate>.instance.getLanguage("#1_time_duration{0}-{1}(UTC{2})", TimeUtil.DateTime2StringHMS(nextDayInfo.dtStartTime), TimeUtil.DateTime2StringHMS(nextDayInfo.dtEndTime), TimeUtil.getServerTimeZone());
                    ALUGUICommon.setLabelTxt(txtShowTime, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_tomorrow", timerTemp));
                }

                ALUGUICommon.setUIObjColor(this.txtShowTime, ViewUtil.GetColor(colorNormal));
            }
            else
            {
                string fiveInfoTemp = WCGSingleton<TextTranslate>.instance.getLanguage("#1_time_duration{0}-{1}(UTC{2})", TimeUtil.DateTime2StringHMS(_m_onTimeGiftInfo.dtStartTime), TimeUtil.DateTime2StringHMS(_m_onTimeGiftInfo.dtEndTime), TimeUtil.getServerTimeZone());
                // A claimable gift (within its reward time and not taken) gets the marker,
                // CAN_REWARD items and the claim color; otherwise the marker is hidden, items are
                // NORMAL and the color is normal. Both cases use the same time label.
                if (_m_onTimeGiftInfo.isCanRewardTime() && !_m_onTimeGiftInfo.hasTakeReward)
                {

                    ALUGUICommon.setGameObjEnable(goCanReward, true);
                    _refreshItemList(_m_onTimeGiftInfo.itemList, EOnTimeStatus.CAN_REWARD);
                    ALUGUICommon.setLabelTxt(txtShowTime, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_receive_time_tip",fiveInfoTemp));

                    ALUGUICommon.setUIObjColor(this.txtShowTime, ViewUtil.GetColor(colorCanReward));
                }
                else
                {
                    ALUGUICommon.setGameObjEnable(goCanReward, false);
                    _refreshItemList(_m_onTimeGiftInfo.itemList, EOnTimeStatus.NORMAL);
                    ALUGUICommon.setLabelTxt(txtShowTime,WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_receive_time_tip",fiveInfoTemp));

                    ALUGUICommon.setUIObjColor(this.txtShowTime, ViewUtil.GetColor(colorNormal));
                }
            }
        }
    }
}
