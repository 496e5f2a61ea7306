/*
 * Keeps the client-side state of the fruits activity (current plate, owned fruit counts, exchange
 * offers and fruit money), fills it from server replies and pushes, and re-broadcasts each change
 * to the UI through ALMsgSys. Init sends the fruit-init and exchange-list requests. Each reply
 * adds one step to _m_step, and once both have arrived the red tips are set and setInitDone runs.
 * Later replies start two repeating frame tasks: one re-checks the energy red tip, and the other
 * watches the plate refresh time and requests a new exchange list once it passes. WinMsg handlers
 * re-request data on activity start and clear red tips on activity end.
 */
using System.Collections.Generic;
using ALPackage;
using Hotfix.GC2GS.p207_FruitOp;
using Hotfix.GS2GC.p207_FruitOp;
using Hotfix.HotfixCommon;
using UnityEngine;
using Random = UnityEngine.Random;

namespace FENTEDOR.Hotfix
{   
    public class ActivityGeneralFruitsComponent : BaseComponent
    {
        /// <summary>
        /// Returned by componentName.
        /// </summary>
        public const string NAME = "ActivityGeneralFruitsComponent";


        
        /// <summary>
        /// Set only by the all-done delegate in _dealInit and cleared by clear.
        /// RetExchangePlateList and OnExchangeChg refresh the exchange red tip themselves only
        /// while this is false.
        /// </summary>
        private bool _m_bIsInited = false;
        /// <summary>
        /// Counts the two init replies. It is reset and armed with a total of 2 in _dealInit, and
        /// RetFruitInit and RetExchangePlateList each add one step.
        /// </summary>
        private ALStepCounter _m_step = new ALStepCounter();
        /// <summary>
        /// Replaced by RetFruitInit and OnNewFruitPlate; OnUpdateReaminFruit updates it in place.
        /// </summary>
        private FruitPlateInfo _m_fruitPlateInfo;//平盘
        private List<FruitInfo> _m_fruitInfoList;
        /// <summary>
        /// Kept sorted by id with null entries last, both by RetExchangePlateList and by
        /// OnExchangeChg.
        /// </summary>
        private List<FruitPlateExchangeInfo> _m_fruitPlateExchangeInfoList;
        /// <summary>
        /// Overwritten, never accumulated, by RetFruitInit and OnFruitMoneyChged.
        /// </summary>
        private int _m_money;//水果币
        /// <summary>
        /// Absolute time in seconds on the Time.realtimeSinceStartup clock, rounded up, at which
        /// the exchange list is due for refresh. Set by RetExchangePlateList and zeroed by
        /// _onDiscard but not by clear.
        /// </summary>
        private long _m_timeRefrshPlate;//刷新平盘时间
        private NPMonoTaskTimerAction _m_ftTimerTaskRed;
        private NPMonoTaskTimerAction _m_refreshTimerTask;
        /// <summary>
        /// Latch so that _onTimerUpdate sends only one list request per expiry. _initUpdateTask
        /// resets it when the reply arrives.
        /// </summary>
        private bool _m_isRefresh;

        public override string componentName => NAME;
        public bool isInited => _m_bIsInited;
        public long timeRefrshPlate => _m_timeRefrshPlate;
        public List<FruitInfo> fruitInfoList => _m_fruitInfoList;
        
        ////////////////////////////////// 重载 //////////////////////////////////

        protected override void _dealInit()
        {
            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityGeneralFruitsComponent deal init", Time.frameCount));
            }
            
            // 初始化步骤控制器

            _m_step.resetAll();
            // 初始化子模块
            _m_step.chgTotalStepCount(2);
            // Runs once both init replies have counted their step, so both red tips are computed
            // with the fruit list and the exchange list already present before the component
            // reports init done.
            _m_step.regAllDoneDelegate(
                            () =>
                            {
                                
                                _refreshPlatRed();
                                refreshConsortExchangeRed();
                                _m_bIsInited = true;
                                setInitDone();

                                if (_AALMonoMain.instance.showDebugOutput)
                                {
                                    Debug.Log(string.Format("【{0}】[Hotfix] ActivityGeneralFruitsComponent got server data", Time.frameCount));
                                }
                            });
            
            // Sent only after the step counter is armed, so either reply can arrive first and
            // still be counted.
            ReqFruitInit();
            ReqExchangePlateList();
            
            // Each registration here has a matching UnregisterMsg with the same handler in
            // _onDiscard.
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_START, _onActivityStart);
            WinMsg.RegisterMsg(WinMsgType.MONEY_CHG, _onFruitExchangeBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.BAG_ADD, _onFruitExchangeBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.BAG_UPDATA, _onFruitExchangeBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_END, _onActivityClose);
        }
        
        protected override void _onDiscard()
        {
            // clear also discards both frame tasks, so no timer keeps requesting data after
            // discard.
            clear();
            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityGeneralFruitsComponent discard", Time.frameCount));
            }
            
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_START, _onActivityStart);
            WinMsg.UnregisterMsg(WinMsgType.MONEY_CHG, _onFruitExchangeBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.BAG_ADD, _onFruitExchangeBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.BAG_UPDATA, _onFruitExchangeBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_END, _onActivityClose);
            
            _m_timeRefrshPlate = 0;
        }
        
        protected override void _onInitDone()
        {
            
        }

        protected override void _onInitFail()
        {
        }
        
        /// <summary>
        /// Resets the data but only empties the lists rather than nulling them, so instances
        /// already handed out through fruitInfoList stay valid and later replies refill them. It
        /// also stops both frame tasks; they restart only when RetFruitInit or RetExchangePlateList
        /// arrives.
        /// </summary>
        public void clear()
        {
            _m_bIsInited = false;
            _m_fruitPlateInfo = null;
            if (_m_fruitInfoList != null)
            {
                _m_fruitInfoList.Clear();
            }
            if (_m_fruitPlateExchangeInfoList != null)
            {
                _m_fruitPlateExchangeInfoList.Clear();
            }
            _m_money = 0;
            _discardUpdateTaskRed();
            _refreshMoneyRed();
            _discardUpdateTask();
        }

        /// <summary>
        /// The first parameter is the activity type, compared as long. For the fruits activity it
        /// zeroes both the entrance and the exchange red tips; any other activity, or empty
        /// parameters, changes nothing.
        /// </summary>
        private void _onActivityClose(params object[] _obj)
        {
            if (_obj == null || _obj.Length == 0)
            {
                return;
            }

            if ((long)_obj[0] == (long)ActivityType.ACTIVITY_FRUITS)
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.FRUITS_ENTRENCE_ICON, 0);
                RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.FRUITS_EXCHANGE, 0);
            }
        }

        /// <summary>
        /// Matches against HotfixConst.FRUITS_ACTIVITY_ID, not the ActivityType used by the close
        /// handler. On a match it re-sends both init requests, whose replies rebuild the data.
        /// </summary>
        private void _onActivityStart(object[] _params)
        {
            if (_params == null || _params.Length < 1)
            {
                return;
            }

            if ((long)_params[0] == HotfixConst.FRUITS_ACTIVITY_ID)
            {
                ReqFruitInit();
                ReqExchangePlateList();
            }
        }

        #region 获取数据
        
        /// <summary>
        /// Null until RetFruitInit has arrived, and again after clear.
        /// </summary>
        public FruitPlateInfo getFruitPlateInfo()
        {
            return _m_fruitPlateInfo;
        }

        /// <summary>
        /// Appends the owned fruit entries to the caller's list without clearing it first. The same
        /// FruitInfo objects are shared, not copied. Does nothing when either list is null.
        /// </summary>
        public void addRangeFruitInfoList(List<FruitInfo> _fruitInfos)
        {
            if (_fruitInfos == null || _m_fruitInfoList == null)
            {
                return;
            }
            _fruitInfos.AddRange(_m_fruitInfoList);
        }
        
        /// <summary>
        /// Same as the overload above, but for exchange offers; the appended objects are shared
        /// with this component.
        /// </summary>
        public void addRangeFruitInfoList(List<FruitPlateExchangeInfo> _fruitPlateExchangeInfoList)
        {
            if (_fruitPlateExchangeInfoList == null || _m_fruitPlateExchangeInfoList == null)
            {
                return;
            }
            _fruitPlateExchangeInfoList.AddRange(_m_fruitPlateExchangeInfoList);
        }
        
        public int getMoney()
        {
            return _m_money;
        }

        /// <summary>
        /// Returns the count of the first entry whose config id matches. Entries with no config are
        /// skipped. Returns 0 when the id is absent or no list exists yet. getMakeMaxNum relies on
        /// this for owned amounts.
        /// </summary>
        public int getFruitNumNowById(long _fruitId)
        {
            if (_m_fruitInfoList != null)
            {
                for (int i = 0; i < _m_fruitInfoList.Count; ++i)
                {
                    var iter = _m_fruitInfoList[i];
                    if (iter == null || iter.fruitsInfo == null)
                    {
                        continue;
                    }

                    if (iter.fruitsInfo.id == _fruitId)
                    {
                        return iter.num;
                    }
                }
            }

            return 0;
        }
        
        /// <summary>
        /// Sums num over every non-null entry, including entries whose config lookup failed; for
        /// example, counts 3, 0 and 5 give 8.
        /// </summary>
        public int getTotalFruitCount()
        {
            if (_m_fruitInfoList == null)
            {
                return 0;
            }

            int count = 0;
            foreach (var iter in _m_fruitInfoList)
            {
                if (iter == null)
                {
                    continue;
                }

                count += iter.num;
            }

            return count;
        }
        
        /// <summary>
        /// Linear search by offer id; returns null when there is no list or no match.
        /// </summary>
        public FruitPlateExchangeInfo getPlateExchangeInfo(long _id)
        {
            if (_m_fruitPlateExchangeInfoList == null)
            {
                return null;
            }

            for (int i = 0; i < _m_fruitPlateExchangeInfoList.Count; ++i)
            {
                var iter = _m_fruitPlateExchangeInfoList[i];
                if (iter == null)
                {
                    continue;
                }

                if (iter.id == _id)
                {
                    return iter;
                }
            }

            return null;
        }
        
        #endregion
        
        #region 红点相关
        private void _discardUpdateTaskRed()
        {
            if (_m_ftTimerTaskRed != null)
            {
                _m_ftTimerTaskRed.discard();
            }
            _m_ftTimerTaskRed = null;
        }
        /// <summary>
        /// Discards any earlier task first, so repeated RetFruitInit replies replace the energy
        /// red-tip task instead of stacking tasks.
        /// </summary>
        private void _initUpdateTaskRed()
        {
            _discardUpdateTaskRed();
            _m_ftTimerTaskRed = NPMonoTaskTimerAction.makeFrameTask(setPowerRedLimit, 10f);
        }

        /// <summary>
        /// Sets the entrance red tip to 1 when the fruit energy lazy-CD count has reached its max,
        /// and to 0 otherwise. Outside IN_ACTIVITY it returns without touching the tip.
        /// </summary>
        public void setPowerRedLimit()
        {
            if (NPPlayer.instance.commonActivityComponent.getActivityStatus((long)ActivityType.ACTIVITY_FRUITS) != EActivityStatus.IN_ACTIVITY)
            {
                return;
            }
            int count = 0;
            var lazyInfo = NPPlayer.instance.lazyCdComp.getLazyCDInfo(HotfixConst.FRUIT_ENERGY_LAZY, 0L);
            if (lazyInfo != null && lazyInfo.Count >= lazyInfo.MaxCount)
            {
                ++count;
            }
            
            RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.FRUITS_ENTRENCE_ICON, count);
        }

        private void _refreshMoneyRed()
        {
        }

        /// <summary>
        /// Called from RetExchangePlateList. Recreating the task and clearing _m_isRefresh arms
        /// exactly one new request for the next expiry.
        /// </summary>
        private void _initUpdateTask()
        {
            _discardUpdateTask();
            _m_isRefresh = false;
            _m_refreshTimerTask = NPMonoTaskTimerAction.makeFrameTask(_onTimerUpdate, 1f);
        }

        private void _discardUpdateTask()
        {
            if (_m_refreshTimerTask != null)
            {
                _m_refreshTimerTask.discard();
            }

            _m_refreshTimerTask = null;
        }

        /// <summary>
        /// Example: with _m_timeRefrshPlate 103 and realtimeSinceStartup 103.4, the truncated time
        /// is 103, the difference is 0, and one list request goes out; further ticks are blocked by
        /// _m_isRefresh until the reply resets it.
        /// </summary>
        private void _onTimerUpdate()
        {
            if (NPPlayer.instance.commonActivityComponent.getActivityStatus((long)ActivityType.ACTIVITY_FRUITS) != EActivityStatus.IN_ACTIVITY)
            {
                return;
            }

            if (_m_timeRefrshPlate - (long)Time.realtimeSinceStartup <= 0 && !_m_isRefresh)
            {
                ReqExchangePlateList();
                _m_isRefresh = true;
            }
        }

        /// <summary>
        /// Sets the exchange red tip to 1 as soon as any offer can be made at least once according
        /// to getMakeMaxNum. Otherwise, including when there is no list, it sets the tip to 0.
        /// </summary>
        private void _refreshPlatRed()
        {
            if (_m_fruitPlateExchangeInfoList != null)
            {
                for (int i = 0; i < _m_fruitPlateExchangeInfoList.Count; ++i)
                {
                    var iter = _m_fruitPlateExchangeInfoList[i];
                    if (iter != null && iter.getMakeMaxNum() > 0)
                    {
                        RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.FRUITS_EXCHANGE, 1);
                        return;
                    }
                }
            }
            RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.FRUITS_EXCHANGE, 0);
        }

        /// <summary>
        /// Handles MONEY_CHG, BAG_ADD and BAG_UPDATA. It acts only when the single parameter is a
        /// BagItem whose type and sub id match the configured exchange_commonitem, and then
        /// re-checks the exchange red tips after a 0.5 delay. Missing config ends it early.
        /// </summary>
        public void _onFruitExchangeBagItemChg(object[] objs)
        {
            if (null == objs)
            {
                return;
            }
            if (1 != objs.Length)
            {
                return;
            }

            BagItem item = null;
            if (objs[0] is BagItem)
            {
                item = objs[0] as BagItem;
            }
            
            if (null != item && null != item.itemData)
            {
                var exchange_commonitem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem;
                if (exchange_commonitem == null || exchange_commonitem.item == null)
                {
                    return;
                }

                if (item.itemData.getItemType() == exchange_commonitem.item.itemType && item.itemData.subId == exchange_commonitem.item.itemId)
                {
                    //延迟刷新状态
                    NPMonoTaskTimerDelayAction.makeFrameTask(() => { refreshConsortExchangeRed(); }, 0.5f);
                }
            }
        }

        /// <summary>
        /// Uses ExchangeState.getState with the show item, cost items and current fruit money to
        /// pick a state. The two Only states set their own tip to 1 and the other to 0; any other
        /// state zeroes both. If any of the three configs is missing, it returns without changing
        /// either tip.
        /// </summary>
        public void refreshConsortExchangeRed()
        {
            var item = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem_show;
            var cost = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem;
            var cost_money = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_cost_commonitem;
            if (item == null || cost == null || cost_money == null)
            {
                return;
            }

            var state = ExchangeState.getState(item, cost, cost, cost_money, getMoney());
            switch (state)
            {
                case ExchangeState.E_AF_STATE.ESAS_OnlyQhb:
                    RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.IPENUTS_EXCHANGE_QHB, 1);
                    RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.IPENUTS_EXCHANGE_MONEY, 0);
                    break;
                case ExchangeState.E_AF_STATE.ESAS_OnlyMoney:
                    RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.IPENUTS_EXCHANGE_MONEY, 1);
                    RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.IPENUTS_EXCHANGE_QHB, 0);
                    break;
                default:
                    RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.IPENUTS_EXCHANGE_QHB, 0);
                    RefdataRedTipMgr.instance.setCountByRefRedTipId((int)ERedTipId.IPENUTS_EXCHANGE_MONEY, 0);
                    break;
            }
        }
        #endregion
		
		#region 收协议
        /// <summary>
        /// Rebuilds the plate, the owned fruit list and the money from the init reply, restarts the
        /// energy red-tip task, then counts one of the two init steps before broadcasting
        /// FRUIT_INIT.
        /// </summary>
        public void RetFruitInit(GS2GC_207_001_RetFruitInit _msg)
        {
            _m_fruitPlateInfo = new FruitPlateInfo(_msg.getPlateId(), _msg.getRemainFruitList());
            if (_m_fruitInfoList == null)
            {
                _m_fruitInfoList = new List<FruitInfo>();
            }
            // Clears and refills the existing list instead of replacing it, so references obtained
            // through fruitInfoList see the new data.
            _m_fruitInfoList.Clear();
            foreach (var num in _msg.getFruitNums())
            {
                _m_fruitInfoList.Add(new FruitInfo(num.getFruitId(), (int)num.getNum()));
            }
            _m_money = _msg.getMoney();
            
            _refreshMoneyRed();
            _initUpdateTaskRed();
                        
            _m_step.addDoneStepCount();
            
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_INIT);
        }
        
        /// <summary>
        /// Closes the reconnecting overlay opened by ReqHitFruit with the same (207, 2) pair before
        /// checking the error code, so the overlay also closes on failure.
        /// </summary>
        public void RetHitFruit(GS2GC_207_002_RetHitFruit _msg)
        {
            WCGSingleton<MGGame>.instance.closeAddSceneReconnecting(207, 2);
            if (_msg.getErrCode() != (ushort)EErrorCode.ERROR_SUCCESS)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }

            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_HIT_FRUIT, _msg);
        }
        
        public void RetExchangePlate(GS2GC_207_003_RetExchangePlate _msg)
        {
            // On error it shows the error tip and skips the broadcast. RetBuyFruit, RetSellFruit
            // and RetExchangeKeepsake follow the same pattern.
            if (_msg.getErrCode() != (ushort)EErrorCode.ERROR_SUCCESS)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }

            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_EXCHANG_PLATE, _msg);
        }
        
        /// <summary>
        /// Broadcasts the reply without any error-code check.
        /// </summary>
        public void RetShopItemList(GS2GC_207_004_RetShopItemList _msg)
        {
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_SHOP_ITEMLIST, _msg);
        }
        
        public void RetBuyFruit(GS2GC_207_005_RetBuyFruit _msg)
        {
            if (_msg.getErrCode() != (ushort)EErrorCode.ERROR_SUCCESS)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_SHOP_BUY_FRUIT, _msg);
        }
        
        public void RetSellFruit(GS2GC_207_006_RetSellFruit _msg)
        {
            if (_msg.getErrCode() != (ushort)EErrorCode.ERROR_SUCCESS)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_SHOP_SELL_FRUIT, _msg);
        }
        
        public void RetExchangePlateList(GS2GC_207_007_RetExchangePlateList _msg)
        {
            // Converts milliseconds to seconds and adds the current realtime; for example, 2500 ms
            // at 100.2 s gives 102.7, rounded up to 103.
            _m_timeRefrshPlate = (long)System.Math.Ceiling((double)(_msg.getTime2RefreshMs() / 1000f + Time.realtimeSinceStartup));
            if (_m_fruitPlateExchangeInfoList == null)
            {
                _m_fruitPlateExchangeInfoList = new List<FruitPlateExchangeInfo>();
            }
            _m_fruitPlateExchangeInfoList.Clear();
            foreach (var fruitPlateExchangeInfo in _msg.getExchangePlates())
            {
                _m_fruitPlateExchangeInfoList.Add(new FruitPlateExchangeInfo(fruitPlateExchangeInfo.getId(), fruitPlateExchangeInfo.getNeedFruits(), (int)fruitPlateExchangeInfo.getExchangeCount()));
            }
            // Orders offers by ascending id; null entries sort after all others.
            _m_fruitPlateExchangeInfoList.Sort((_a, _b) =>
            {
                if (_b == null)
                {
                    return -1;
                }

                if (_a == null)
                {
                    return 1;
                }

                return _a.id.CompareTo(_b.id);
            });
            if (!_m_bIsInited)
            {
                _refreshPlatRed();
            }
            // Restarts the expiry watcher. Every list reply, including the ones the timer itself
            // triggers, arms the next refresh.
            _initUpdateTask();            
            
            // Also counts a step for list replies that come after init, such as timer or
            // activity-start refreshes.
            _m_step.addDoneStepCount();
            
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_EXCHANG_PLATE_LIST, _msg);
        }
        
        /// <summary>
        /// Overwrites the count of every entry with the pushed fruit id. An id not already in the
        /// list is not added. The exchange red tip is refreshed afterwards because owned counts
        /// feed getMakeMaxNum.
        /// </summary>
        public void OnUpdateOneFruit(GS2GC_207_050_OnUpdateOneFruit _msg)
        {
            if (_m_fruitInfoList == null)
            {
                return;
            }
            foreach (var fruit in _m_fruitInfoList)
            {
                if (fruit.fruitsInfo != null && fruit.fruitsInfo.id == _msg.getFruit().getFruitId())
                {
                    fruit.updateNum((int)_msg.getFruit().getNum());
                }
            }
            _refreshPlatRed();
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_CHG_FRUIT, _msg);
        }
        
        public void OnNewFruitPlate(GS2GC_207_051_OnNewFruitPlate _msg)
        {
            _m_fruitPlateInfo = new FruitPlateInfo(_msg.getPlateId(), _msg.getFruitList());
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_PLATE, _msg);
        }
        
        /// <summary>
        /// Ignored until a plate exists; otherwise the plate's fruit id list is replaced in place.
        /// </summary>
        public void OnUpdateReaminFruit(GS2GC_207_053_OnUpdateReaminFruit _msg)
        {
            if (_m_fruitPlateInfo == null)
            {
                return;
            }
            _m_fruitPlateInfo.update(_msg.getFruitList());
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_CHG_PLATE_FRUIT, _msg);
        }
        
        /// <summary>
        /// Broadcasts the difference rather than the total; for example, going from 50 to 80 sends
        /// 30, and going from 80 to 50 sends -30.
        /// </summary>
        public void OnFruitMoneyChged(GS2GC_207_054_OnFruitMoneyChged _msg)
        {
            int newMoney = (int)_msg.getMoney();
            int changeMoney = newMoney - _m_money;
            _m_money = newMoney;
            _refreshMoneyRed();
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_CHG_MONEY, changeMoney);
        }
        
        public void OnFriendScoreNotify(GS2GC_207_055_OnFriendScoreNotify _msg)
        {
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_FRIEND_INFO, _msg);
        }

        /// <summary>
        /// An unknown offer id is added and the list re-sorted into the same id order that
        /// RetExchangePlateList produces. A known id only has its exchange count updated, while its
        /// needed fruits stay as they were.
        /// </summary>
        public void OnExchangeChg(Fruit_ExchangePlate _fruitExchangePlate)
        {
            if (_fruitExchangePlate == null)
            {
                return;
            }

            var fruitPlateExchangeInfo = getPlateExchangeInfo(_fruitExchangePlate.getId());
            if (fruitPlateExchangeInfo == null)
            {
                fruitPlateExchangeInfo = new FruitPlateExchangeInfo(_fruitExchangePlate.getId(), _fruitExchangePlate.getNeedFruits(), _fruitExchangePlate.getExchangeCount());
                _m_fruitPlateExchangeInfoList.Add(fruitPlateExchangeInfo);
                _m_fruitPlateExchangeInfoList.Sort((_a, _b) =>
                {
                    if (_b == null)
                    {
                        return -1;
                    }

                    if (_a == null)
                    {
                        return 1;
                    }

                    return _a.id.CompareTo(_b.id);
                });
            }
            else
            {
                fruitPlateExchangeInfo.updateExchangeCount(_fruitExchangePlate.getExchangeCount());
            }

            if (!_m_bIsInited)
            {
                _refreshPlatRed();
            }
            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_EXCHANGE_NTF, fruitPlateExchangeInfo);
        }

        public void RetExchangeKeepsake(GS2GC_207_009_RetExchangeKeepsake _msg)
        {
            if (_msg.getErrCode() != (ushort)EErrorCode.ERROR_SUCCESS)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }

            ALMsgSys.SendMsg((int)MSG_HOTFIX_TYPE.FRUIT_SHOP_EXCHANGE_KEEPSAKE, null);
        }
        #endregion
        
		#region 发协议
		public void ReqFruitInit()
		{            
            NPGSClientListener.sendMsgByLog(new GC2GS_207_001_ReqFruitInit());
		}
		/// <summary>
		/// Opens a reconnecting overlay keyed (207, 2), which RetHitFruit closes; the trailing 0L
		/// argument is sent as is.
		/// </summary>
		public void ReqHitFruit(int _foodId, List<int> _fruitIndexList)
		{
            WCGSingleton<MGGame>.instance.openAddSceneReconnecting(207, 2, 0f, 20f);
            NPGSClientListener.sendMsgByLog(new GC2GS_207_002_ReqHitFruit(_foodId, _fruitIndexList, 0L));
		}
        /// <summary>
        /// Despite its name, it sends the 207_003 exchange-plate request with a plate id and a
        /// count; the reply goes to RetExchangePlate.
        /// </summary>
        public void reqEnterRoom(int _plateId, int _num)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_207_003_ReqExchangePlate(_plateId, _num));
        }
        public void ReqShopItemList(int _fruitId, long _lastKey, int _count)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_207_004_ReqShopItemList(_fruitId, _lastKey, _count));
        }
        public void ReqBuyFruit(long _shopItemId, int _count)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_207_005_ReqBuyFruit(_shopItemId, _count));
        }
        public void ReqSellFruit(List<Fruit_Num> _fruitList)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_207_006_ReqSellFruit(_fruitList));
        }
        /// <summary>
        /// Also sent by _onTimerUpdate on expiry and by _onActivityStart; the reply is handled in
        /// RetExchangePlateList.
        /// </summary>
        public void ReqExchangePlateList()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_207_007_ReqExchangePlateList());
        }

        public void ReqFriendScore()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_207_008_ReqFriendScore());
        }

        public void ReqExchangeKeepsake()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_207_009_ReqExchangeKeepsake());
        }
		#endregion
    }
}
