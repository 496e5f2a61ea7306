/*
 * Runs the food activity panel: showing it builds item pools, subscribes six message handlers,
 * asks the server to enter the room, then fills the desk food slots, the chosen food slots and the
 * log marquee. A per-frame timer compares the component's roll times with the realtime clock to
 * switch between the pre-start countdown and the running state. Server replies arrive through
 * ALMsgSys. Entering the room stores rewards and logs and rebuilds log rows, choose events rebuild
 * the chosen slots, and ticket or reset events refresh text and slots. Hiding or discarding pushes
 * every shown item back to its pool before that pool is discarded.
 */
namespace FENTEDOR.Hotfix
{
    using global::Hotfix.GS2GC.p205_FoodOp;
    using global::Hotfix.HotfixCommon;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 吃水果活动
    /// </summary>
    public class GUIWndGeneralActivityFood : NPGGUIPrefabSubWndCustom
    {

        /// <summary>
        /// The public widget fields below are filled by name from the window's property table in
        /// _onWndInitDoneMG; an entry that is missing or of another type leaves its field null
        /// because of the as casts.
        /// </summary>
        public TextEx txtTime;
        public GameObject btnRewardInfo;
        public GGUIMonoCommonItem commonItemReward;
        public TextEx txtTicketNum;
        public GameObject btnTicket;
        public GameObject btnLogOpen;
        public GameObject btnLogClose;
        public GameObject goLogShow;
        public GameObject goNolog;
        public RectTransform goLogItemParent;
        public GGUIMonoScrolTextInfo scrollMono;
        public CustomUI.GUIMonoSkin prefabFoodItem;
        public CustomUI.GUIMonoSkin prefabFoodLogItem;
        public MGScrollRect logScrollRect;

        public GameObject btnExchangeReward;

        public GameObject btnLogCloseScene;

        public TextEx txtBless;

        /// <summary>
        /// One slot per configured food; _refreshDeskFood builds nothing when the config count
        /// differs from this array's length.
        /// </summary>
        public RectTransform[] foodParentList;

        /// <summary>
        /// Slot i holds the i-th id of the component's chosen list, so this array's length caps how
        /// many chosen foods can be shown.
        /// </summary>
        public RectTransform[] hasFoodParentList;

        /// <summary>
        /// Enabled only after the start time while hasReward is false; before the start it is
        /// disabled regardless of hasReward.
        /// </summary>
        public GameObject[] canRewardShowGo;

        /// <summary>
        /// The opposite group: enabled before the start time, and after it only when hasReward is
        /// true.
        /// </summary>
        public GameObject[] canRewardHideGo;

        /// <summary>
        /// 跑马灯窗口
        /// </summary>
        private GGUIWndScrolTextInfo _m_wMarquee = null;

        /// <summary>
        /// 刷新滚动条日志timer
        /// </summary>
        private NPMonoTaskTimerAction _m_refreshRollLogTimerTask = null;

        /// <summary>
        /// 通用奖励物品窗口
        /// </summary>
        private GGUIWndCommonItem _m_wItem = null;

        /// <summary>
        /// 奖励列表
        /// </summary>
        private List<Food_RewardItem> _m_rewardList = null;

        /// <summary>
        /// 记录列表
        /// </summary>
        private List<Food_Log> _m_logList = null;

        /// <summary>
        /// 记录条目列表
        /// </summary>
        private List<GUIWndGenealFoodLogItem> _m_generalFoodLogItemList = new List<GUIWndGenealFoodLogItem>();

        /// <summary>
        /// 记录条目缓存
        /// </summary>
        private GUIGeneralFoodLogItemWndCache _m_cacheLogItem;

        /// <summary>
        ///  桌面上的食物
        /// </summary>
        private List<GUIWndGenealFoodItem> _m_deskFoodItemList = new List<GUIWndGenealFoodItem>();

        /// <summary>
        /// 我选择的食物列表
        /// </summary>
        private List<GUIWndGenealFoodItem> _m_hasFoodItemList = new List<GUIWndGenealFoodItem>();

        /// <summary>
        /// Single pool shared by the desk items and the chosen items; both lists push their items
        /// back here.
        /// </summary>
        private GUIGeneralFoodItemWndCache _m_cacheFoodItem;

        /// <summary>
        /// Scratch list that is cleared and refilled from the component by addRangeHasFoodList
        /// before each use, and reused rather than reallocated.
        /// </summary>
        private List<int> _m_myChooseFoodList;

        public GUIWndGeneralActivityFood(string _monoAssetPath, string _monoObjName, Transform _parent) : base(_monoAssetPath, _monoObjName, _parent)
        {
        }

        /// <summary>
        /// Handlers are registered before the enter-room request goes out, so its reply can be
        /// handled whenever it arrives.
        /// </summary>
        protected override void _onShowWndMG()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.RAMADAN_FOOD, "斋月活动水果窗口", true);
            // Fresh caches are built on every show because hide discards them and sets both fields
            // to null; they must exist before the refresh calls below pop items.
            _m_cacheLogItem = new GUIGeneralFoodLogItemWndCache(3, 100);
            _m_cacheLogItem.init(prefabFoodLogItem);

            _m_cacheFoodItem = new GUIGeneralFoodItemWndCache(3, 100);
            _m_cacheFoodItem.init(prefabFoodItem);

            ALPackage.ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_FOOD_RET_ENTER_ROOM, _onEnterRoom);
            ALPackage.ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_FOOD_RET_CHOOSE_FOOD, _onChooseFood);
            ALPackage.ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_FOOD_RET_TAKE_REWARD, _onTakeReward);
            ALPackage.ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_GOOD_ON_TICKET_CHGED, _onTicketChg);
            ALPackage.ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_GOOD_ON_RESET, _onResetAll);
            ALPackage.ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_GOOD_ON_CHOOSE_FOOD_CHGED, _onChooseFoodChg);
            ModelUtil.generalFoodComponent.reqEnterRoom();
            if (_m_myChooseFoodList == null)
            {
                _m_myChooseFoodList = new List<int>();
            }
            _m_myChooseFoodList.Clear();
            ModelUtil.generalFoodComponent.addRangeHasFoodList(_m_myChooseFoodList);

            // On the first show _m_logList is still null, and on later shows hide has emptied it,
            // so _refresh shows the no-log marker and hides the marquee until the enter-room reply
            // arrives.
            _initUpdateTask();
            _refreshDeskFood();
            _refreshHasFood();
            _refresh();
            // The log panel always starts closed; only the open button reveals it.
            ALPackage.ALUGUICommon.setGameObjEnable(goLogShow, false);
        }

        protected override void _onHideWnd()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.RAMADAN_FOOD_CLOSE, "斋月活动水果窗口退出", true);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_FOOD_RET_ENTER_ROOM, _onEnterRoom);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_FOOD_RET_CHOOSE_FOOD, _onChooseFood);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_FOOD_RET_TAKE_REWARD, _onTakeReward);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_GOOD_ON_TICKET_CHGED, _onTicketChg);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_GOOD_ON_RESET, _onResetAll);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_GOOD_ON_CHOOSE_FOOD_CHGED, _onChooseFoodChg);
            // The timer is stopped here; the next show replaces it through _initUpdateTask.
            if (_m_refreshRollLogTimerTask != null)
            {
                _m_refreshRollLogTimerTask.discard();
            }
            if (_m_wMarquee != null)
            {
                _m_wMarquee.hideWnd();
            }
            // With both lists emptied, anything that reads them before the next enter-room reply
            // sees no rewards and no logs.
            if (_m_rewardList != null)
            {
                _m_rewardList.Clear();
            }
            if (_m_logList != null)
            {
                _m_logList.Clear();
            }
            // Items are returned to their cache before the cache is discarded, so the cache holds
            // every item when it is discarded.
            if (_m_generalFoodLogItemList != null)
            {
                for (var i = 0; i < _m_generalFoodLogItemList.Count; i++)
                {
                    _m_cacheLogItem.pushBackCacheItem(_m_generalFoodLogItemList[i]);
                }
                _m_generalFoodLogItemList.Clear();
            }
            if (_m_cacheLogItem != null)
            {
                _m_cacheLogItem.discard();
            }

            // A null field makes the next show build a new cache instead of reusing a discarded
            // one.
            _m_cacheLogItem = null;

            if (_m_deskFoodItemList != null)
            {
                for (var i = 0; i < _m_deskFoodItemList.Count; i++)
                {
                    _m_cacheFoodItem.pushBackCacheItem(_m_deskFoodItemList[i]);
                }
                _m_deskFoodItemList.Clear();
            }

            if (_m_hasFoodItemList != null)
            {
                for (var i = 0; i < _m_hasFoodItemList.Count; i++)
                {
                    _m_cacheFoodItem.pushBackCacheItem(_m_hasFoodItemList[i]);
                }
                _m_hasFoodItemList.Clear();
            }
            if (_m_cacheFoodItem != null)
            {
                _m_cacheFoodItem.discard();
            }
            _m_cacheFoodItem = null;
            ALPackage.ALUGUICommon.setGameObjEnable(goLogShow, false);
        }

        protected override void _onReset()
        {
        }

        /// <summary>
        /// Repeats the hide teardown and also discards the marquee and reward item windows;
        /// handlers are unregistered again so a discard without a prior hide still detaches them.
        /// </summary>
        protected override void _onDiscard()
        {
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_FOOD_RET_ENTER_ROOM, _onEnterRoom);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_FOOD_RET_CHOOSE_FOOD, _onChooseFood);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_FOOD_RET_TAKE_REWARD, _onTakeReward);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_GOOD_ON_TICKET_CHGED, _onTicketChg);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_GOOD_ON_RESET, _onResetAll);
            ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_GOOD_ON_CHOOSE_FOOD_CHGED, _onChooseFoodChg);
            // Unlike the hide path, this also nulls the timer field.
            _discardUpdateTask();
            if (_m_wMarquee != null)
            {
                _m_wMarquee.discard();
                _m_wMarquee = null;
            }
            if (_m_wItem != null)
            {
                _m_wItem.discard();
            }
            _m_wItem = null;

            if (_m_generalFoodLogItemList != null)
            {
                for (var i = 0; i < _m_generalFoodLogItemList.Count; i++)
                {
                    _m_cacheLogItem.pushBackCacheItem(_m_generalFoodLogItemList[i]);
                }
                _m_generalFoodLogItemList.Clear();
            }
            if (_m_cacheLogItem != null)
            {
                _m_cacheLogItem.discard();
            }

            _m_cacheLogItem = null;

            if (_m_deskFoodItemList != null)
            {
                for (var i = 0; i < _m_deskFoodItemList.Count; i++)
                {
                    _m_cacheFoodItem.pushBackCacheItem(_m_deskFoodItemList[i]);
                }
                _m_deskFoodItemList.Clear();
            }

            if (_m_hasFoodItemList != null)
            {
                for (var i = 0; i < _m_hasFoodItemList.Count; i++)
                {
                    _m_cacheFoodItem.pushBackCacheItem(_m_hasFoodItemList[i]);
                }
                _m_hasFoodItemList.Clear();
            }
            if (_m_cacheFoodItem != null)
            {
                _m_cacheFoodItem.discard();
            }
            _m_cacheFoodItem = null;
        }

        /// <summary>
        /// Looks up every widget by name and binds button clicks once; show relies on the fields
        /// set here.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            txtTime = wnd.GetSingleProperty("txtTime") as TextEx;

            btnRewardInfo = wnd.GetSingleProperty("btnRewardInfo") as GameObject;

            commonItemReward = wnd.GetSingleProperty("commonItemReward") as GGUIMonoCommonItem;

            txtTicketNum = wnd.GetSingleProperty("txtTicketNum") as TextEx;

            btnTicket = wnd.GetSingleProperty("btnTicket") as GameObject;

            btnLogOpen = wnd.GetSingleProperty("btnLogOpen") as GameObject;

            btnLogClose = wnd.GetSingleProperty("btnLogClose") as GameObject;

            goLogShow = wnd.GetSingleProperty("goLogShow") as GameObject;

            goNolog = wnd.GetSingleProperty("goNolog") as GameObject;

            goLogItemParent = wnd.GetSingleProperty("goLogItemParent") as RectTransform;

            scrollMono = wnd.GetSingleProperty("scrollMono") as GGUIMonoScrolTextInfo;

            prefabFoodItem = wnd.GetSingleProperty("prefabFoodItem") as CustomUI.GUIMonoSkin;

            prefabFoodLogItem = wnd.GetSingleProperty("prefabFoodLogItem") as CustomUI.GUIMonoSkin;

            logScrollRect = wnd.GetSingleProperty("logScrollRect") as MGScrollRect;

            btnExchangeReward = wnd.GetSingleProperty("btnExchangeReward") as GameObject;

            btnLogCloseScene = wnd.GetSingleProperty("btnLogCloseScene") as GameObject;

            txtBless = wnd.GetSingleProperty("txtBless") as TextEx;

            foodParentList = wnd.GetMultipleProperty("foodParentList", typeof(RectTransform)) as RectTransform[];

            hasFoodParentList = wnd.GetMultipleProperty("hasFoodParentList", typeof(RectTransform)) as RectTransform[];

            canRewardShowGo = wnd.GetMultipleProperty("canRewardShowGo", typeof(GameObject)) as GameObject[];
            canRewardHideGo = wnd.GetMultipleProperty("canRewardHideGo", typeof(GameObject)) as GameObject[];


            // The marquee wrapper exists only when scrollMono was found, which is why every later
            // use checks _m_marquee for null.
            if (scrollMono != null)
            {
                _m_wMarquee = new GGUIWndScrolTextInfo(scrollMono);
            }
            // Unlike the marquee, the reward item wrapper is built without checking
            // commonItemReward.
            _m_wItem = new GGUIWndCommonItem(commonItemReward);
            if (_m_myChooseFoodList == null)
            {
                _m_myChooseFoodList = new List<int>();
            }
            _m_myChooseFoodList.Clear();
            // Both log close buttons share one handler.
            MGUtil.combineBtnClick(btnExchangeReward, _onBtnExchangeReward);
            MGUtil.combineBtnClick(btnRewardInfo, _onBtnRewardInfo);
            MGUtil.combineBtnClick(btnTicket, _onBtnTicket);
            MGUtil.combineBtnClick(btnLogOpen, _onBtnLogOpen);
            MGUtil.combineBtnClick(btnLogClose, _onBtnLogClose);
            MGUtil.combineBtnClick(btnLogCloseScene, _onBtnLogClose);
        }

        /// <summary>
        /// 初始化更新定时器
        /// </summary>
        private void _initUpdateTask()
        {
            // Any earlier timer is discarded first, so showing again never leaves two timers
            // running.
            _discardUpdateTask();

            if (wnd != null)
            {
                // The frame task is created only while the window object exists; otherwise the
                // countdown never updates.
                _m_refreshRollLogTimerTask = NPMonoTaskTimerAction.makeFrameTask(_onTimerUpdate, 1);
            }
        }

        /// <summary>
        /// 销毁更新定时器
        /// </summary>
        private void _discardUpdateTask()
        {
            if (_m_refreshRollLogTimerTask != null)
            {
                _m_refreshRollLogTimerTask.discard();
            }
            // Nulling the field makes repeated calls harmless.
            _m_refreshRollLogTimerTask = null;
        }

        /// <summary>
        /// 时间更新
        /// </summary>
        private void _onTimerUpdate()
        {
            // Example: time2StartRoll 500 at realtime 380.7 gives 500 - 380 = 120, so the
            // pre-start branch runs; at realtime 500.2 it gives 0 and the running branch takes
            // over.
            var dis = ModelUtil.generalFoodComponent.time2StartRoll - (long)Time.realtimeSinceStartup;
            var dis2 = ModelUtil.generalFoodComponent.time2EndRoll - (long)Time.realtimeSinceStartup;
            // Only the running branch rewrites txtBless; before the start it keeps the text
            // _refresh last set.
            if (dis > 0)
            {
                ALPackage.ALUGUICommon.setLabelTxt(txtTime, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_time_distance", TimeUtil.SecondsToTime_One(dis), TimeUtil.getServerTimeZone()));
                ALPackage.ALUGUICommon.setGameObjEnable(canRewardShowGo, false);
                ALPackage.ALUGUICommon.setGameObjEnable(canRewardHideGo, true);
            }
            else
            {
                // After the start, the countdown shown is dis2, the distance to time2EndRoll.
                ALPackage.ALUGUICommon.setLabelTxt(txtTime, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_time_ing", TimeUtil.SecondsToTime_One(dis2)));
                ALPackage.ALUGUICommon.setLabelTxt(txtBless, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_today_eat_food_num", ModelUtil.generalFoodComponent.getBlessCount()));
                ALPackage.ALUGUICommon.setGameObjEnable(canRewardShowGo, ModelUtil.generalFoodComponent.hasReward == false);
                ALPackage.ALUGUICommon.setGameObjEnable(canRewardHideGo, ModelUtil.generalFoodComponent.hasReward == true);
            }


        }

        /// <summary>
        /// 点击领取水果礼物
        /// </summary>
        /// <param name="_go"></param>
        private void _onBtnExchangeReward(GameObject _go)
        {
            // Uses the same start check as the timer, so a click before the start, or after
            // hasReward is set, sends nothing.
            var dis = ModelUtil.generalFoodComponent.time2StartRoll - (long)Time.realtimeSinceStartup;
            if (ModelUtil.generalFoodComponent.hasReward == false && dis <= 0)
            {
                // The take-reward reply handler does nothing; the reward groups change only when
                // the timer reads hasReward.
                ModelUtil.generalFoodComponent.reqTakeReward();
            }
        }

        /// <summary>
        /// 点击获取奖励信息
        /// </summary>
        /// <param name="_go"></param>
        private void _onBtnRewardInfo(GameObject _go)
        {
            // Passes _m_rewardList to the preview window; it is null until the first enter-room
            // reply arrives.
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_eat_food_reward_preview", ALPackage.EALUIWndLayer.WindowLayer_2, _m_rewardList, 0, null, true, false, false, false));
        }

        private void _onBtnTicket(GameObject _go)
        {
            // The ticket item name fills both arguments of the prompt text.
            MesMgr.instance.showOneBtnMes(WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_ticket_get_tip", NPGCommon.getItemName(CommonEnum.EItemType.LockNormal, HotfixConst.FOOD_ACTIVITY_TICKET_ID), NPGCommon.getItemName(CommonEnum.EItemType.LockNormal, HotfixConst.FOOD_ACTIVITY_TICKET_ID)), WCGSingleton<TextTranslate>.instance.getLanguage("#1_ok"), null);
        }

        private void _onBtnLogOpen(GameObject _go)
        {
            // Both the scroll reset and the panel reveal wait until the next update.
            MGTask.doInNextUpdate(() =>
            {
                if (logScrollRect != null)
                {
                    // 1 is the upper end of the normalized scroll range, so the newest-first rows
                    // start in view when the first log entry sits at the top.
                    logScrollRect.verticalNormalizedPosition = 1;
                }
                ALPackage.ALUGUICommon.setGameObjEnable(goLogShow, true);
            });
        }

        /// <summary>
        /// 点击关闭里诶包
        /// </summary>
        /// <param name="_go"></param>
        private void _onBtnLogClose(GameObject _go)
        {
            ALPackage.ALUGUICommon.setGameObjEnable(goLogShow, false);
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void _refresh()
        {
            // The bless count and ticket number are read from the component on every call, so any
            // event that changes them only needs to call this.
            ALPackage.ALUGUICommon.setLabelTxt(txtBless, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_today_eat_food_num", ModelUtil.generalFoodComponent.getBlessCount()));
            ALPackage.ALUGUICommon.setLabelTxt(txtTicketNum, ModelUtil.generalFoodComponent.ticketNum);
            if (_m_logList == null || _m_logList.Count == 0)
            {
                ALPackage.ALUGUICommon.setGameObjEnable(goNolog, true);
                if (_m_wMarquee != null)
                {
                    _m_wMarquee.hideWnd();
                }
            }
            else
            {
                ALPackage.ALUGUICommon.setGameObjEnable(goNolog, false);
                if (_m_wMarquee != null)
                {
                    _m_wMarquee.showWnd();
                    // The marquee shows only the first log entry.
                    var info = _m_logList[0];
                    var foodInfo = HotfixRefdataCoreMgr.instance.generalFoodInfoCore.getRef(info.getFoodId());
                    // When the food id has no config entry the name stays empty and is still
                    // formatted into the text.
                    var name = string.Empty;
                    if (foodInfo != null)
                    {
                        name = NPGCommon.getItemName(foodInfo.common_item);
                    }
                    // Type 1 entries are formatted with time, player and food name; any other type
                    // uses player and food count.
                    if (info.getLogType() == 1)
                    {
                        _m_wMarquee.setShowData(WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_player", getLogTime(info.getAddTimeSec()), info.getPlayerName(), name));
                    }
                    else
                    {
                        _m_wMarquee.setShowData(WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_most_player", info.getPlayerName(), info.getFoodNum()));
                    }

                }
            }
        }

        /// <summary>
        /// 刷新桌面食物
        /// </summary>
        private void _refreshDeskFood()
        {
            // Every desk item goes back to the pool before rebuilding, so repeated calls do not
            // stack items in the slots.
            if (_m_cacheFoodItem != null && _m_deskFoodItemList != null)
            {
                for (var i = 0; i < _m_deskFoodItemList.Count; i++)
                {
                    _m_cacheFoodItem.pushBackCacheItem(_m_deskFoodItemList[i]);
                }
                _m_deskFoodItemList.Clear();
            }
            var refList = HotfixRefdataCoreMgr.instance.generalFoodInfoCore.refList;
            // The check comes after the items were returned, so a count mismatch leaves the desk
            // empty and only logs an error.
            if (refList.Count != foodParentList.Length)
            {
                Debug.LogError("食物数量配置不对");
                return;
            }
            // Example: 6 config entries and 6 slots put entry i into foodParentList[i]; a null
            // entry skips its slot and leaves it empty.
            for (var i = 0; i < refList.Count; i++)
            {
                if (refList[i] == null)
                {
                    continue;
                }
                var wndFood = _m_cacheFoodItem.popItem();
                _m_deskFoodItemList.Add(wndFood);
                wndFood.rectTransform.SetParent(foodParentList[i]);
                // Zero position and unit scale after reparenting center the pooled item in its
                // slot and clear any scale left from its previous parent.
                wndFood.rectTransform.localPosition = Vector3.zero;
                wndFood.rectTransform.localScale = Vector3.one;
                wndFood.showWnd();
                wndFood.setInfo(refList[i].id);
                // The handler is set, not added, each time an item is popped, so a pooled item
                // that comes back after a reset calls it once.
                wndFood.OnClickItem = _onClickFoodWnd;
                // Bless status is looked up by the config id cast to int, the same key the chosen
                // list uses.
                wndFood.setBless(ModelUtil.generalFoodComponent.getBlessStatus((int)refList[i].id));
            }


        }

        /// <summary>
        /// 刷新我选择的食物
        /// </summary>
        private void _refreshHasFood()
        {
            // Chosen items go back to the shared pool first, as in _refreshDeskFood.
            if (_m_cacheFoodItem != null && _m_hasFoodItemList != null)
            {
                for (var i = 0; i < _m_hasFoodItemList.Count; i++)
                {
                    _m_cacheFoodItem.pushBackCacheItem(_m_hasFoodItemList[i]);
                }
                _m_hasFoodItemList.Clear();
            }
            if (_m_myChooseFoodList == null)
            {
                _m_myChooseFoodList = new List<int>();
            }
            _m_myChooseFoodList.Clear();
            ModelUtil.generalFoodComponent.addRangeHasFoodList(_m_myChooseFoodList);

            // Example: 2 chosen ids and 3 slots fill slots 0 and 1 and leave slot 2 empty; 4 ids
            // and 3 slots log an error and show none.
            if (_m_myChooseFoodList.Count > hasFoodParentList.Length)
            {
                Debug.LogError("食物数量配置不对hasFoodParentList");
                return;
            }
            for (var i = 0; i < _m_myChooseFoodList.Count; i++)
            {
                var wndFood = _m_cacheFoodItem.popItem();
                _m_hasFoodItemList.Add(wndFood);
                wndFood.rectTransform.SetParent(hasFoodParentList[i]);
                wndFood.rectTransform.localPosition = Vector3.zero;
                wndFood.rectTransform.localScale = Vector3.one;
                wndFood.showWnd();
                wndFood.setInfo(_m_myChooseFoodList[i]);
                // Marks these items as the player's own, which separates them from desk items
                // drawn from the same pool.
                wndFood.setIsSelf(true);
                wndFood.setBless(ModelUtil.generalFoodComponent.getBlessStatus(_m_myChooseFoodList[i]));


            }


        }

        /// <summary>
        /// 选择食物
        /// </summary>
        /// <param name="_wnd"></param>
        private void _onClickFoodWnd(GUIWndGenealFoodItem _wnd)
        {
            // With no tickets, the same ticket prompt as _onBtnTicket is shown and nothing is
            // sent.
            if (ModelUtil.generalFoodComponent.ticketNum > 0)
            {
                // A missing setting object only logs an error; the flow then falls through to the
                // confirmation window.
                if (HotfixAccountSettingMgr.instance.hotfixAccountSetting == null)
                {
                    global::Debug.LogError("HotfixAccountSettingMgr.instance.hotfixAccountSetting == null");
                }
                // With IgnoreChooseFoodTip set, the request is sent at once without the
                // confirmation window.
                if (HotfixAccountSettingMgr.instance.hotfixAccountSetting != null && HotfixAccountSettingMgr.instance.hotfixAccountSetting.IgnoreChooseFoodTip)
                {
                    ModelUtil.generalFoodComponent.reqChooseFood((int)_wnd.foodId);
                }
                else
                {
                    // The callback captures the clicked item and reads foodId only when the tip
                    // window invokes it.
                    var cb = new System.Action(() =>
                    {
                        ModelUtil.generalFoodComponent.reqChooseFood((int)_wnd.foodId);
                    });
                    var info = HotfixRefdataCoreMgr.instance.generalFoodInfoCore.getRef(_wnd.foodId);
                    // The tip window receives the food config and the callback as a two-element
                    // list, in that order.
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_eat_food_choose_tip", ALPackage.EALUIWndLayer.WindowLayer_2, new List<object> { info, cb }, 0, null, true, false, false, false));
                }

            }
            else
            {
                MesMgr.instance.showOneBtnMes(WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_ticket_get_tip", NPGCommon.getItemName(CommonEnum.EItemType.LockNormal, HotfixConst.FOOD_ACTIVITY_TICKET_ID), NPGCommon.getItemName(CommonEnum.EItemType.LockNormal, HotfixConst.FOOD_ACTIVITY_TICKET_ID)), WCGSingleton<TextTranslate>.instance.getLanguage("#1_ok"), null);
            }
        }

        private void _onEnterRoom(object[] _args)
        {
            // A null or differently typed first argument ends the handler with nothing changed.
            var msg = _args[0] as GS2GC_205_003_RetEnterRoom;
            if (msg == null)
            {
                return;
            }
            // The best reward item is shown only when the message carries one; otherwise the
            // wrapper keeps its earlier state.
            if (_m_wItem != null && msg.getBestRewardItem() != null)
            {
                _m_wItem.setItemInfo(msg.getBestRewardItem(), null);
                _m_wItem.showWnd();
            }
            _m_rewardList = msg.getRewardList();
            _m_logList = msg.getLogs();
            // Old log rows go back to their pool before new rows are popped, so each reply
            // replaces the list instead of appending to it.
            if (_m_cacheLogItem != null && _m_generalFoodLogItemList != null)
            {
                for (var i = 0; i < _m_generalFoodLogItemList.Count; i++)
                {
                    _m_cacheLogItem.pushBackCacheItem(_m_generalFoodLogItemList[i]);
                }
                _m_generalFoodLogItemList.Clear();
            }
            for (var i = 0; i < _m_logList.Count; i++)
            {
                GUIWndGenealFoodLogItem item = _m_cacheLogItem.popItem();
                _m_generalFoodLogItemList.Add(item);
                // Every row is parented to the same container at zero position, in the order of
                // the message's log list.
                item.rectTransform.SetParent(goLogItemParent);
                item.rectTransform.localPosition = Vector3.zero;
                item.rectTransform.localScale = Vector3.one;
                item.showWnd();
                var info = _m_logList[i];
                var wnd = string.Empty;
                var foodInfo = HotfixRefdataCoreMgr.instance.generalFoodInfoCore.getRef(info.getFoodId());
                var name = string.Empty;
                if (foodInfo != null)
                {
                    name = NPGCommon.getItemName(foodInfo.common_item);
                }
                if (info.getLogType() == 1)
                {
                    // Rows use the same two text formats as the marquee in _refresh.
                    wnd = WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_player", getLogTime(info.getAddTimeSec()), info.getPlayerName(), name);
                }
                else
                {
                    wnd = WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_most_player", info.getPlayerName(), info.getFoodNum());

                }
                item.setInfo(wnd);
            }
            // Runs after _m_logList is replaced, so the marquee and no-log marker reflect this
            // reply.
            _refresh();
            // && binds tighter than ||, so this is newGainTicket > 0 || (firstView && gain list
            // not empty). Example: no new tickets, first view, 2 new foods queues the ticket
            // window; no new tickets, first view, no new foods falls to the else branch.
            if (msg.getNewGainTicket() > 0 || msg.getExistsFirstViewInfo() && msg.getNewGainFoodList().Count > 0)
            {
                // Passed with msg to the ticket window; the blessing window is queued only when
                // that callback runs, and the start check is made at that moment.
                var cb = new System.Action(() =>
                {
                    if (msg.getExistsFirstViewInfo())
                    {
                        var dis = ModelUtil.generalFoodComponent.time2StartRoll - (long)Time.realtimeSinceStartup;
                        if (dis <= 0)
                        {
                            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_eat_food_blessing", ALPackage.EALUIWndLayer.WindowLayer_2, null, 0, null, true, false, false, false));
                        }
                    }
                });
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_eat_food_gain_ticket", ALPackage.EALUIWndLayer.WindowLayer_2, new List<object> { msg, cb }, 0, null, true, false, false, false));

            }
            else
            {
                // Without a ticket window, the blessing window is queued straight away, again only
                // once the start time has passed.
                if (msg.getExistsFirstViewInfo())
                {
                    var dis = ModelUtil.generalFoodComponent.time2StartRoll - (long)Time.realtimeSinceStartup;
                    if (dis <= 0)
                    {
                        NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_eat_food_blessing", ALPackage.EALUIWndLayer.WindowLayer_2, null, 0, null, true, false, false, false));
                    }
                }


            }
        }

        /// <summary>
        /// 添加食物
        /// </summary>
        /// <param name="_args"></param>
        private void _onChooseFood(object[] _args)
        {
            var msg = _args[0] as GS2GC_205_002_RetChooseFood;
            if (msg == null)
            {
                return;
            }
            // An unknown food id returns before the tip and before the slots are rebuilt.
            var food = HotfixRefdataCoreMgr.instance.generalFoodInfoCore.getRef(msg.getFoodId());
            if (food == null)
            {
                return;
            }
            GUIAddSceneCenterTip.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_you_choose", NPGCommon.getItemName(food.common_item)));
            // Rebuilds the chosen slots from the component rather than from the message.
            _refreshHasFood();
        }

        private void _onChooseFoodChg(object[] _args)
        {
            // Chosen-food changes from outside this window rebuild the same slots without showing
            // a tip.
            _refreshHasFood();
        }

        private void _onTakeReward(object[] _args)
        {
        }

        /// <summary>
        /// 祝福券发生变更
        /// </summary>
        /// <param name="_args"></param>
        private void _onTicketChg(object[] _args)
        {
            _refresh();
        }

        /// <summary>
        /// 清空食物
        /// </summary>
        /// <param name="_args"></param>
        private void _onResetAll(object[] _args)
        {
            // Reset rebuilds the desk, the chosen slots and the texts, so bless status and chosen
            // foods are read again from the component.
            if (_m_myChooseFoodList == null)
            {
                _m_myChooseFoodList = new List<int>();
            }
            _m_myChooseFoodList.Clear();
            ModelUtil.generalFoodComponent.addRangeHasFoodList(_m_myChooseFoodList);
            _refreshDeskFood();
            _refreshHasFood();
            _refresh();
        }

        /// <summary>
        /// Converts UTC seconds since the epoch into an hour-minute-second string for type 1 log
        /// texts.
        /// </summary>
        private string getLogTime(int _addTimeSec)
        {
            return TimeUtil.DateTime2StringHMS(TimeUtil.FromUTCSeconds(_addTimeSec));
        }

    }

}
