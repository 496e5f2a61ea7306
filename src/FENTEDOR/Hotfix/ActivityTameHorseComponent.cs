/*
 * Keeps the client state for the horse-taming activity: the horses currently in the field, the
 * player's rank and score, and the red-dot tips tied to the activity's time-limited items and
 * shop. _dealInit subscribes to activity, bag and shop messages, and it requests the horse list at
 * once if the activity is already running. _onDiscard removes those same subscriptions. The req
 * methods send GC2GS requests. The ret methods take the server replies, rebuild local data and
 * broadcast HotfixMsgID events for the UI. The limited-item list is cached in _dealInit and reused
 * by the bag handlers.
 */
using ALPackage;
using Common;
using Hotfix;
using Hotfix.GS2GC;
using Hotfix.GS2GC.p202_TameHorseOp;
using Hotfix.GC2GS.p202_TameHorseOp;
using Hotfix.HotfixCommon;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix {
    public class ActivityTameHorseComponent : BaseComponent {
        /// <summary>
        /// componentName returns this constant, so the two always match.
        /// </summary>
        public const string NAME = "ActivityTameHorseComponent";

        //============================================================
        //============================================================
        // Field

        private List<TameHorseHorseInfo> _m_listHorse = null; //马匹列表

        /*活动信息*/
        private int _m_iRank = 0;
        /// <summary>
        /// Rank and score change only on a reply with error code 0, so they read 0 until the first
        /// successful reply.
        /// </summary>
        private long _m_lScore = 0;
        /// <summary>
        /// Assigned only in _dealInit from the activity's main ref. It stays null when that ref is
        /// missing, and then both bag handlers return at once.
        /// </summary>
        private List<CommonItem> _m_lActivityLimitItemList;

        /// <summary>
        /// A one-shot callback. reqActivityRankScore stores it, and a successful
        /// retActivityRankScore runs it and then clears it. A second request sent before the reply
        /// replaces the first callback. A reply with an error code leaves the callback stored until
        /// the next request overwrites it.
        /// </summary>
        private Action _m_aReqRankScoreCall = null;

        //============================================================
        //============================================================
        // Prop
        public override string componentName {
            get {
                return NAME;
            }
        }
        
        /// <summary>马匹数据数量</summary>
        public int horseCount {
            get {
                // The list is null before the first horse-list reply and after _onDiscard, so the
                // count then reads 0.
                if (_m_listHorse != null) {
                    return _m_listHorse.Count;
                }

                return 0;
            }
        }

        /* 排行榜数据 */
        /// <summary>获取玩家排名</summary>
        public int rank {
            get { 
                return _m_iRank;
            }
        }

        /// <summary>获取玩家排名积分</summary>
        public long score {
            get {
                return _m_lScore;
            }
        }

        //============================================================
        //============================================================
        // Function    

        #region overrides of BaseComponent
        // 数据初始化
        protected override void _dealInit() {
            // 监听活动开启的消息
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_START, _onActivityStart);
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_CLOSE, _onActivityClose);
            WinMsg.RegisterMsg(WinMsgType.BAG_ADD_ITEM, _onBagItemUpdate);
            WinMsg.RegisterMsg(WinMsgType.BAG_REMOVE_ITEM, _onBagItemUpdate);
            WinMsg.RegisterMsg(WinMsgType.BAG_CHANGE_ITEM, _onBagItemUpdate);

            if (ALMonoMain.instance.showDebugOutput) {
                Debug.Log(string.Format("【{0}】[Hotfix] TameHorseComponent deal init", Time.frameCount));
            }
            // The list is requested here only if the activity is already running; otherwise
            // _onActivityStart requests it when this activity's start message arrives.
            if (NPPlayer.instance.commonActivityComponent.isActivityRunning(HotfixDefine.cTameHorseActivityId)) {
                _reqHorseList();
            }

            setInitDone();

            // Sets the unused-item tip when any limited item is in the bag while the activity is
            // in Run or WaitToReward status.
            _setActivityUnuseItemRed();
            // Caches the list so that _onAddItemCountEvent and _onBagItemRemove can check bag
            // changes against it without looking up the ref again.
            _m_lActivityLimitItemList = _getActivityLimitItemList(HotfixDefine.cTameHorseActivityId);

            // 限时道具获得
            NPPlayer.instance.bagComp.addItemCountEvent += _onAddItemCountEvent;
            // BAG_REMOVE_ITEM is registered here with a second handler, and _onDiscard unregisters
            // each pairing separately.
            WinMsg.RegisterMsg(WinMsgType.BAG_REMOVE_ITEM, _onBagItemRemove);
            
            //  活动商店相关
            WinMsg.RegisterMsg(WinMsgType.UI_ACTIVITY_SHOP_REFRESH, _onActivityShopRefresh);
            WinMsg.RegisterMsg(WinMsgType.UI_ACTIVITY_SHOP_ITEM_COUNT_CHG, _onActivityShopItemCountChg);
        }

        // 组件销毁处理
        protected override void _onDiscard() {
            // After discard, horseCount returns 0 and dealAllHorseListSync does nothing.
            if (_m_listHorse != null) {
                _m_listHorse.Clear();
                _m_listHorse = null;
            }

            // Each registration made in _dealInit is removed here with the same delegate.
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_START, _onActivityStart);
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_CLOSE, _onActivityClose);
            WinMsg.UnregisterMsg(WinMsgType.BAG_ADD_ITEM, _onBagItemUpdate);
            WinMsg.UnregisterMsg(WinMsgType.BAG_REMOVE_ITEM, _onBagItemUpdate);
            WinMsg.UnregisterMsg(WinMsgType.BAG_CHANGE_ITEM, _onBagItemUpdate);

            if (ALMonoMain.instance.showDebugOutput) {
                Debug.Log(string.Format("【{0}】[Hotfix] TameHorseComponent discard", Time.frameCount));
            }

            NPPlayer.instance.bagComp.addItemCountEvent -= _onAddItemCountEvent;
            WinMsg.UnregisterMsg(WinMsgType.BAG_REMOVE_ITEM, _onBagItemRemove);
            
            //  活动商店相关
            WinMsg.UnregisterMsg(WinMsgType.UI_ACTIVITY_SHOP_REFRESH, _onActivityShopRefresh);
            WinMsg.UnregisterMsg(WinMsgType.UI_ACTIVITY_SHOP_ITEM_COUNT_CHG, _onActivityShopItemCountChg);
        }

        // 活动开始通知处理
        protected void _onActivityStart(object[] _params) {
            // The first parameter is unboxed straight to long, so it must be a boxed long activity
            // id; any other boxed type throws InvalidCastException.
            if (_params == null || _params.Length < 1) {
                return;
            }

            // Only the start of this activity refreshes the horse list.
            if ((long)_params[0] == HotfixDefine.cTameHorseActivityId) {
                _reqHorseList();
            }
        }

        // 活动结束通知处理
        protected void _onActivityStop(object[] _params) {
            if (_params == null || _params.Length < 1) {
                return;
            }

            if ((long)_params[0] == HotfixDefine.cTameHorseActivityId) {
                _reqHorseList();
            }
        }

        // 背包数据更新
        protected void _onBagItemUpdate(object[] _params) {
            if (_params == null || _params.Length == 0) {
                return;
            }

            BagItem _item = _params[0] as BagItem;
        }

        // 活动关闭, 清除红点
        protected void _onActivityClose(object[] _params) {
            if (_params == null || _params.Length == 0) {
                return;
            }

            if ((long)_params[0] == HotfixDefine.cTameHorseActivityId) {
                // Zeroes the first-level count and marks the unused-item, item-get, shop
                // item-count and shop tips read, so none of the activity's red dots stay on after
                // it closes.
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixDefine.cTameHorseFirstLevelRedTipId, 0);
                RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixDefine.cTameHorseUnUseItemRedTipId);
                RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixDefine.cTameHorseActivityItemGetRedTipId);
                RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixDefine.cTameHorseActivityShopItemCountChgRedTipId);
                RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixDefine.cTameHorseActivityShopRedTipId);
            }
        }

        private void _calLassoRedTip() {
            for (int i = 0; i < HotfixRefdataCoreMgr.instance.tameHorseLassoCore.refList.Count; i++) {
                long _horseId = HotfixRefdataCoreMgr.instance.tameHorseLassoCore.refList[i].id;
                if (NPGCommon.getItemCount(CommonEnum.EItemType.HorseLasso, _horseId, false) >= HotfixRefdataCoreMgr.instance.tameHorseGeneralCore.batch_catch_horse_count) {
                    RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixDefine.cTameHorseFirstLevelRedTipId, 1);
                    return;
                }
            }

            RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixDefine.cTameHorseFirstLevelRedTipId, 0);
        }
        

        #endregion

        // 数据初始化完毕之后
        protected override void _onInitDone() {
        }

        // 数据初始化失败
        protected override void _onInitFail() {
        }

        /// <summary>迭代所有马匹数据</summary>
        public void dealAllHorseListSync(Action<TameHorseHorseInfo> _function) {
            // Invokes the callback in list order. It does nothing when no list has arrived yet.
            if (_function == null || _m_listHorse == null) {
                return;
            }

            for (int i = 0; i < _m_listHorse.Count; ++i) {
                _function(_m_listHorse[i]);
            }
        }

        /// <summary>服务器回复马匹数据</summary>
        public void retHorseList(GS2GC_202_004_RetHorseList _msg) {
            // The list is created on the first reply; later replies reuse the same list object.
            if (_m_listHorse == null) {
                _m_listHorse = new List<TameHorseHorseInfo>();
            }

            // The reply replaces the contents completely. Each entry becomes a new
            // TameHorseHorseInfo with a fresh uniqueId, so ids never carry over between replies.
            _m_listHorse.Clear();
            TameHorse_HorseInfo _data = null;
            List<TameHorse_HorseInfo> _list = _msg.getHorseList();
            for (int j = 0; j < _list.Count; ++j) {
                _data = _list[j];
                _m_listHorse.Add(new TameHorseHorseInfo(_data));
            }
            
            // Both events are sent after the rebuild, so listeners read the new list.
            ALMsgSys.SendMsg(HotfixMsgID.C_TameHorse_Bag_Update);
            ALMsgSys.SendMsg(HotfixMsgID.C_TameHorse_Horse_Update);

            if (ALMonoMain.instance.showDebugOutput) {
                Debug.Log(string.Format("【{0}】[Hotfix] TameHorseComponent got setver data, horse count is : " + _m_listHorse.Count, Time.frameCount));
            }
        }

        /// <summary>服务器回复获得物数据</summary>
        public void retGainRecordList(GS2GC_202_001_RetGainItemList _msg) {
            // Nothing is stored on the component. The records are wrapped as GainItemInfo, passed
            // through GainItemInDayInfoUtility, and the result is sent with
            // C_TameHorse_Gain_Record_Update.
            List<TameHorse_GainItemInfo> _recordList = _msg.getItemList();
            List<GainItemInfo> _recordInfoList = new List<GainItemInfo>();
            for (int i = 0; i < _recordList.Count; ++i) {
                _recordInfoList.Add(new GainItemInfo(_recordList[i]));
            }

            List<GainItemInDayInfo> _gainItemInDayInfoDataList = GainItemInDayInfoUtility.makeGainItemInDayInfoDataList(_recordInfoList);
            ALMsgSys.SendMsg(HotfixMsgID.C_TameHorse_Gain_Record_Update, _gainItemInDayInfoDataList);
        }

        /// <summary>服务器返回捕获马匹</summary>
        public void retCatchHorse(GS2GC_202_002_RetCatchHorse _msg) {
            // The catch reply carries the refreshed horse list, which replaces the local one as in
            // retHorseList, plus the reward items. Only the bag update event is sent, not the
            // horse update. The success flag and the rewards go out together in
            // C_TameHorse_Catch_To_Show.
            bool _isSuccess = _msg.getCatchSuccess();

            // 更新马匹数据
            _m_listHorse.Clear();
            TameHorse_HorseInfo _data = null;
            List<TameHorse_HorseInfo> _list = _msg.getHorseList();
            for (int j = 0; j < _list.Count; ++j) {
                _data = _list[j];
                _m_listHorse.Add(new TameHorseHorseInfo(_data));
            }

            // 更新物品列表
            List<CommonItemData> _rewardList = new List<CommonItemData>();
            List<Common_ItemInfo> _itemList = _msg.getItemList();
            for (int k = 0; k < _itemList.Count; ++k) {
                _rewardList.Add(new CommonItemData(_itemList[k]));
            }
            
            ALMsgSys.SendMsg(HotfixMsgID.C_TameHorse_Bag_Update);
            ALMsgSys.SendMsg(HotfixMsgID.C_TameHorse_Catch_To_Show, _isSuccess, _rewardList);
        }

        /// <summary>服务器批量捕获马匹</summary>
        public void retBatchCatchHorse(GS2GC_202_003_RetBatchCatchHorse _msg) {
            // 更新物品列表
            List<CommonItemData> _rewardList = new List<CommonItemData>();
            // A batch catch leaves the horse list as it is. Only the rewards and the per-horse
            // counts reach the UI, through C_TameHorse_Batch_To_Show.
            List<Common_ItemInfo> _itemList = _msg.getItemList();
            for (int k = 0; k < _itemList.Count; ++k) {
                _rewardList.Add(new CommonItemData(_itemList[k]));
            }

            // 更新捕获马匹列表
            List<TameHorseHorseBatchInfo> _horseList = new List<TameHorseHorseBatchInfo>();
            List<TameHorse_HorseCount> _horseCountList = _msg.getHorseList();
            for (int i = 0; i < _horseCountList.Count; ++i) {
                _horseList.Add(new TameHorseHorseBatchInfo(_horseCountList[i]));
            }

            ALMsgSys.SendMsg(HotfixMsgID.C_TameHorse_Batch_To_Show, _rewardList, _horseList);
        }

        /// <summary>获取活动排名</summary>
        public void retActivityRankScore(GS2GC_202_005_RetActivityRankScore _msg) {
            if (_msg == null) {
                return;
            }

            // Any non-zero error code leaves the rank, the score and the pending callback
            // untouched.
            if (_msg.getErrCode() == 0) {
                _m_iRank = _msg.getRank();
                _m_lScore = _msg.getScore();

                if (_m_aReqRankScoreCall != null) {
                    _m_aReqRankScoreCall();
                }

                // Clearing the callback after the call means it runs at most once per request.
                _m_aReqRankScoreCall = null;
            }
        }

        /// <summary>客户端请求活动获得记录</summary>
        public void reqGainRecordList() {
            // The reply of the same message number, GS2GC_202_001, is the one retGainRecordList
            // takes.
            GC2GS_202_001_ReqGainItemList _msg = new GC2GS_202_001_ReqGainItemList();
            NPGSClientListener.sendMsgByLog(_msg);
        }

        /// <summary>客户端请求捕获</summary>
        public void reqCatchHorse(long _lassoId, long _areaId) {
            // The lasso id goes into setId and the area id into setPositionId; retCatchHorse takes
            // the GS2GC_202_002 reply.
            GC2GS_202_002_ReqCatchHorse _msg = new GC2GS_202_002_ReqCatchHorse();
            _msg.setId(_lassoId);
            _msg.setPositionId(_areaId);
            NPGSClientListener.sendMsgByLog(_msg);
        }

        /// <summary>客户端批量捕获马匹</summary>
        public void reqBatchCatchHorse(long _lassoId) {
            // Only the lasso id is sent; retBatchCatchHorse takes the GS2GC_202_003 reply.
            GC2GS_202_003_ReqBatchCatchHorse _msg = new GC2GS_202_003_ReqBatchCatchHorse();
            _msg.setId(_lassoId);
            NPGSClientListener.sendMsgByLog(_msg);
        }

        private void _reqHorseList() {
            // retHorseList takes the GS2GC_202_004 reply.
            GC2GS_202_004_ReqHorseList _msg = new GC2GS_202_004_ReqHorseList();
            NPGSClientListener.sendMsgByLog(_msg);
        }

        /// <summary>客户端请求当前活动排行信息</summary>
        public void reqActivityRankScore(Action _action = null) {
            // The callback is stored before sending so it is in place when the reply arrives.
            // Passing null clears any earlier pending callback.
            _m_aReqRankScoreCall = _action;
            GC2GS_202_005_ReqActivityRankScore _msg = new GC2GS_202_005_ReqActivityRankScore();
            NPGSClientListener.sendMsgByLog(_msg);
        }
        
        private void _setActivityUnuseItemRed() {
            bool _hasActivityUnUseItem = _hasActivityUnuseItem(HotfixDefine.cTameHorseActivityId);
            bool _isRunOrWaitToReward = NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixDefine.cTameHorseActivityId) == EActivityStatus.Run
                || NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixDefine.cTameHorseActivityId) == EActivityStatus.WaitToReward;
            if (_hasActivityUnUseItem && _isRunOrWaitToReward) {
                // The tip's tag is set to the current time in seconds. Nothing here clears it;
                // _onActivityClose marks it read.
                RefdataRedTipMgr.instance.setTagByRefRedTipId(HotfixDefine.cTameHorseUnUseItemRedTipId, TimeUtil.getTimeStampSec());
            }
        }
        
        /// <summary>
        /// Returns true at the first listed item found in the bag. Null entries are skipped, and a
        /// missing activity ref or list gives false.
        /// </summary>
        private bool _hasActivityUnuseItem(long _activityId) {
            List<CommonItem> _activityLimitItemList = _getActivityLimitItemList(_activityId);
            if (_activityLimitItemList == null) {
                return false;
            }
            
            for (int i = 0; i < _activityLimitItemList.Count; i++) {
                CommonItem _commonItem = _activityLimitItemList[i];
                if (_commonItem != null) {
                    if (NPPlayer.instance.bagComp.GetItem(_commonItem.itemId, false) != null) {
                        return true;
                    }
                }
            }

            return false;
        }

        private List<CommonItem> _getActivityLimitItemList(long _activityId) {
            // Returns null when the activity id has no main ref. Otherwise it returns the ref's
            // own activity_limit_time_item_list.
            ActivityMainRefObj _activityMainRef = GRefdataCoreMgr.instance.activityMainRefCore.getRef(_activityId, true);
            if (_activityMainRef == null) {
                return null;
            }

            return _activityMainRef.activity_limit_time_item_list;
        }

        
        /// <summary>
        /// Tags the item-get tip with the current second when the added item matches a cached
        /// limited item. The loop has no break, so an item listed twice is tagged twice with the
        /// same timestamp.
        /// </summary>
        private void _onAddItemCountEvent(BagItem _item) {
            if (_item == null || _m_lActivityLimitItemList == null) {
                return;
            }
            
            for (int i = 0; i < _m_lActivityLimitItemList.Count; i++) {
                CommonItem _commonItem = _m_lActivityLimitItemList[i];
                if (_commonItem != null) {
                    if (_commonItem.itemId == _item.itemId) {
                        RefdataRedTipMgr.instance.setTagByRefRedTipId(HotfixDefine.cTameHorseActivityItemGetRedTipId, TimeUtil.getTimeStampSec());
                    }
                }
            }
        }

        /// <summary>
        /// Returns as soon as any limited item is still in the bag. The item-get tip is marked read
        /// only once the last of them has left the bag. The message parameters are checked only for
        /// being non-empty.
        /// </summary>
        private void _onBagItemRemove(params object[] _objs) {
            if (_objs == null || _objs.Length == 0 || _m_lActivityLimitItemList == null) {
                return;
            }
            
            for (int i = 0; i < _m_lActivityLimitItemList.Count; i++) {
                CommonItem _commonItem = _m_lActivityLimitItemList[i];
                if (_commonItem != null) {
                    if (NPPlayer.instance.bagComp.GetItem(_commonItem.itemId, false) != null) {
                        return;
                    }
                }
                
            }

            RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixDefine.cTameHorseActivityItemGetRedTipId);
        }

        /// <summary>
        /// The first parameter must be a boxed long. A shop refresh for another activity is
        /// ignored; for this one, the shop tip is tagged with the current second.
        /// </summary>
        private void _onActivityShopRefresh(params object[] _objs) {
            if (_objs == null || _objs.Length == 0) {
                return;
            }
            
            if ((long)_objs[0] != HotfixDefine.cTameHorseActivityId) {
                return;
            }
            
            RefdataRedTipMgr.instance.setTagByRefRedTipId(HotfixDefine.cTameHorseActivityShopRedTipId, TimeUtil.getTimeStampSec());

        }
        
        /// <summary>
        /// Same filter as _onActivityShopRefresh; it tags the shop item-count tip instead.
        /// </summary>
        private void _onActivityShopItemCountChg(params object[] _objs) {
            if (_objs == null || _objs.Length == 0) {
                return;
            }
            
            if ((long)_objs[0] != HotfixDefine.cTameHorseActivityId) {
                return;
            }
            
            RefdataRedTipMgr.instance.setTagByRefRedTipId(HotfixDefine.cTameHorseActivityShopItemCountChgRedTipId, TimeUtil.getTimeStampSec());
        }
    }
}
