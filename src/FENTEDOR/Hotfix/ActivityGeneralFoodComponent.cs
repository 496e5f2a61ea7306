/*
 * Keeps the client-side state of one food activity, identified by HotfixConst.FOOD_ACTIVITY_ID,
 * and keeps that state in step with the game server. The component registers for activity start
 * and close messages in _dealInit and then sends reqFoodInit. It fills its fields when the server
 * answers in onRetFoodInit. Later server pushes arrive through the protocol methods, which
 * overwrite parts of the state and usually rebroadcast the message through ALMsgSys so UI code can
 * react. Server countdowns in milliseconds are turned into absolute times on the
 * Time.realtimeSinceStartup clock. Those times drive both getBlessStatus and the red-tip count set
 * through RefdataRedTipMgr.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using Hotfix.GC2GS.p205_FoodOp;
using Hotfix.GS2GC.p205_FoodOp;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class ActivityGeneralFoodComponent : BaseComponent
    {
        public const string NAME = "ActivityGeneralFoodComponent";

        public override string componentName
        {
            get { return NAME; }
        }

        /// <summary>
        /// Set to true only by onRetFoodInit and back to false by clear, so callers can tell
        /// whether server data has arrived yet.
        /// </summary>
        private bool _m_bIsInited = false;
        public bool isInited { get { return _m_bIsInited; } }

        /// <summary>
        /// Both roll times are absolute whole seconds on the Time.realtimeSinceStartup clock, not
        /// remaining durations; they are compared against (long)Time.realtimeSinceStartup.
        /// </summary>
        private long _m_time2StartRoll = 0;
        private long _m_time2EndRoll = 0;
        private int _m_ticketNum = 0;
        /// <summary>
        /// Stays null until the first init or blessed-food message arrives; getBlessStatus and
        /// getBlessCount treat null as nothing blessed.
        /// </summary>
        private List<int> _m_blessedFoodIdList = null;
        private bool _m_hasReward = false;
        /// <summary>
        /// Holds the food ids the player has chosen; it is created lazily and then refilled in
        /// place, so the list object is kept across updates.
        /// </summary>
        private List<int> _m_myChooseFoodList = null;
        private bool _m_hasFreeTicket = false;
        private int _m_blessPlayerNum = 0;

        public long time2StartRoll
        {
            get { return _m_time2StartRoll; }
        }

        public long time2EndRoll
        {
            get { return _m_time2EndRoll; }
        }

        public int ticketNum
        {
            get { return _m_ticketNum; }
        }

        public List<int> blessedFoodList
        {
            get { return _m_blessedFoodIdList; }
        }

        public bool hasReward
        {
            get { return _m_hasReward; }
        }

        public int blessPlayerNum
        {
            get { return _m_blessPlayerNum; }
        }

        /// <summary>
        /// Registers the two handlers before sending the init request; _onDiscard must unregister
        /// the same method delegates so they stop firing after the component is gone.
        /// </summary>
        protected override void _dealInit()
        {
            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityGeneralFoodComponent deal init", Time.frameCount));
            }

            WinMsg.RegisterMsg(WinMsgType.GS2GC_ACTIVITY_START, _onActivityStart);
            WinMsg.RegisterMsg(WinMsgType.GS2GC_ACTIVITY_CLOSE, _onActivityClose);

            reqFoodInit();
        }

        /// <summary>
        /// Unregisters first, then resets the fields with clear so a late activity message cannot
        /// reach a discarded component.
        /// </summary>
        protected override void _onDiscard()
        {
            WinMsg.UnregisterMsg(WinMsgType.GS2GC_ACTIVITY_START, _onActivityStart);
            WinMsg.UnregisterMsg(WinMsgType.GS2GC_ACTIVITY_CLOSE, _onActivityClose);

            clear();

            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityGeneralFoodComponent discard", Time.frameCount));
            }
        }

        protected override void _onInitDone()
        {
        }

        protected override void _onInitFail()
        {
        }

        /// <summary>
        /// Resets counters and empties both food lists in place without nulling them, so holders of
        /// the list references see empty lists.
        /// </summary>
        public void clear()
        {
            _m_bIsInited = false;
            _m_ticketNum = 0;
            _m_hasReward = false;
            _m_hasFreeTicket = true;

            if (_m_myChooseFoodList != null)
            {
                _m_myChooseFoodList.Clear();
            }

            if (_m_blessedFoodIdList != null)
            {
                _m_blessedFoodIdList.Clear();
            }

            _m_blessPlayerNum = 0;
        }

        private void _onActivityClose(params object[] _obj)
        {
            // The first payload element must be a boxed long, because the unboxing cast below
            // throws for any other boxed type. When the closed activity is this one, the red tip
            // is set to zero.
            if (null == _obj || 0 == _obj.Length)
                return;
            if (HotfixConst.FOOD_ACTIVITY_ID == (long)_obj[0])    //换算成int直接clone类型报错了
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_RAMADAN_FOOD, 0);
            }
        }

        /// <summary>
        /// Re-requests the full state when this activity starts, so a restart refreshes all fields
        /// through onRetFoodInit.
        /// </summary>
        private void _onActivityStart(object[] _params)
        {
            if (_params == null || _params.Length < 1)
            {
                return;
            }

            if ((long)_params[0] == HotfixConst.FOOD_ACTIVITY_ID)
            {
                reqFoodInit();
            }
        }

        /// <summary>
        /// Appends the chosen food ids to the caller's list. It does nothing if either list is
        /// null, for example before init.
        /// </summary>
        public void addRangeHasFoodList(List<int> _srcList)
        {
            if (_srcList != null && _m_myChooseFoodList != null)
            {
                _srcList.AddRange(_m_myChooseFoodList);
            }
        }

        /// <summary>
        /// Returns NORMAL until blessed data exists and the roll start time has been reached, then
        /// BLESS or UN_BLESS by list membership.
        /// </summary>
        public EFoodStatus getBlessStatus(int _foodId)
        {
            if (_m_blessedFoodIdList == null)
            {
                return EFoodStatus.NORMAL;
            }

            // realtimeSinceStartup is truncated, so with a start time of 106 and a clock of 105.9
            // the difference is 106 - 105 = 1 and the result is still NORMAL.
            if (time2StartRoll - (long)Time.realtimeSinceStartup > 0)
            {
                return EFoodStatus.NORMAL;
            }

            if (_m_blessedFoodIdList.Contains(_foodId))
            {
                return EFoodStatus.BLESS;
            }

            return EFoodStatus.UN_BLESS;
        }

        /// <summary>
        /// Counts how many chosen foods are blessed, for example chosen {3, 5, 8} with blessed {5,
        /// 8, 9} gives 2. A chosen id listed twice is counted twice.
        /// </summary>
        public int getBlessCount()
        {
            if (_m_blessedFoodIdList == null || _m_blessedFoodIdList.Count == 0)
            {
                return 0;
            }

            if (_m_myChooseFoodList == null || _m_myChooseFoodList.Count == 0)
            {
                return 0;
            }

            int _count = 0;

            foreach (int _chosedFoodId in _m_myChooseFoodList)
            {
                if (_m_blessedFoodIdList.Contains(_chosedFoodId))
                {
                    _count++;
                }
            }

            return _count;
        }

        /// <summary>
        /// The red-tip count ranges from 0 to 2. It gains one for a reward not yet taken once the
        /// roll start time has passed, and one for an unused free ticket. It is recomputed only
        /// when the handlers below call it.
        /// </summary>
        private void _refreshFoodRed()
        {
            int _count = 0;
            if (!_m_hasReward && time2StartRoll - (long)Time.realtimeSinceStartup <= 0)
            {
                _count++;
            }
            if (_m_hasFreeTicket)
            {
                _count++;
            }

            RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_RAMADAN_FOOD, _count);
        }
        ///// protocol methods

        public void onRetFoodInit(GS2GC_205_001_RetFoodInit _msg)
        {
            // Marks the component inited and signals init completion before the fields below are
            // filled from the message.
            _m_bIsInited = true;
            setInitDone();

            _m_hasFreeTicket = _msg.getHasFreeTicket();
            // Converts milliseconds remaining into an absolute time rounded up. For example, 5500
            // ms at a clock of 100.2 gives ceil(5.5 + 100.2) = 106.
            _m_time2StartRoll = (long)Math.Ceiling(_msg.getTime2StartDinner() / 1000f + Time.realtimeSinceStartup);
            _m_time2EndRoll = (long)Math.Ceiling(_msg.getTime2EndDinner() / 1000f + Time.realtimeSinceStartup);
            _m_ticketNum = _msg.getMyTicketNum();
            _m_blessedFoodIdList = _msg.getBlessedFoodList();
            _m_hasReward = _msg.getHasTakenReward();
            _m_blessPlayerNum = _msg.getBlessedPlayerNum();

            if (_m_myChooseFoodList == null)
            {
                _m_myChooseFoodList = new List<int>();
            }
            // The chosen foods are copied into the component's own list rather than taken as the
            // message's list.
            _m_myChooseFoodList.Clear();
            _m_myChooseFoodList.AddRange(_msg.getMyChoosedFoods());

            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] generalFoodComponent got server data", Time.frameCount));
            }

            _refreshFoodRed();
        }

        /// <summary>
        /// On a nonzero error code it shows the error tip and does not broadcast, so listeners only
        /// see successful choices.
        /// </summary>
        public void RetChooseFood(GS2GC_205_002_RetChooseFood _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }

            ALMsgSys.SendMsg(HotfixMsgType.GENERAL_FOOD_RET_CHOOSE_FOOD, _msg);
        }

        public void retEnterRoom(GS2GC_205_003_RetEnterRoom _msg)
        {
            ALMsgSys.SendMsg(HotfixMsgType.GENERAL_FOOD_RET_ENTER_ROOM, _msg);
        }

        /// <summary>
        /// Marks the reward taken only on success, but refreshes the red tip on either outcome.
        /// </summary>
        public void retTakeReward(GS2GC_205_004_RetTakeReward _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
            }
            else
            {
                _m_hasReward = true;
                ALMsgSys.SendMsg(HotfixMsgType.GENERAL_FOOD_RET_TAKE_REWARD, _msg);
            }

            _refreshFoodRed();
        }

        public void onFoodTicketChged(GS2GC_205_050_OnFoodTicketChged _msg)
        {
            _m_ticketNum = _msg.getFoodTicket();

            ALMsgSys.SendMsg(HotfixMsgType.GENERAL_GOOD_ON_TICKET_CHGED, _msg);
        }

        public void OnFreeTicketTooken(GS2GC_205_054_OnFreeTicketTooken _msg)
        {
            _m_hasFreeTicket = false;

            _refreshFoodRed();
        }

        /// <summary>
        /// Replaces the chosen food list with the server's list, reusing the same list object.
        /// </summary>
        public void onMyFoodUpdated(GS2GC_205_051_OnMyFoodUpdated _msg)
        {
            if (_m_myChooseFoodList == null)
            {
                _m_myChooseFoodList = new List<int>();
            }
            _m_myChooseFoodList.Clear();
            _m_myChooseFoodList.AddRange(_msg.getFoodIdList());

            ALMsgSys.SendMsg(HotfixMsgType.GENERAL_GOOD_ON_CHOOSE_FOOD_CHGED, _msg);
        }

        /// <summary>
        /// The blessed list and player count are replaced by the values from the message.
        /// Refreshing the red tip here keeps the count in step with the new state.
        /// </summary>
        public void onBlessedFoodChged(GS2GC_205_052_OnBlessedFoodChged _msg)
        {
            _m_blessedFoodIdList = _msg.getBlessedFooodList();
            _m_blessPlayerNum = _msg.getBlessedPlayerNum();

            ALMsgSys.SendMsg(HotfixMsgType.GENERAL_GOOD_ON_BLESSED_FOOD_CHGED, _msg);

            _refreshFoodRed();
        }

        /// <summary>
        /// Starts a new round. It recomputes both roll times the same way onRetFoodInit does and
        /// resets tickets, reward, blessing and the free-ticket flag. It then broadcasts and
        /// refreshes the red tip.
        /// </summary>
        public void onReset(GS2GC_205_053_OnReset _msg)
        {
            if (_m_myChooseFoodList == null)
            {
                _m_myChooseFoodList = new List<int>();
            }
            _m_myChooseFoodList.Clear();
            _m_time2StartRoll = (long)Math.Ceiling(_msg.getTime2StartDinner() / 1000f + Time.realtimeSinceStartup);
            _m_time2EndRoll = (long)Math.Ceiling(_msg.getTime2EndDinner() / 1000f + Time.realtimeSinceStartup);
            _m_ticketNum = 0;
            if (_m_blessedFoodIdList != null)
            {
                _m_blessedFoodIdList.Clear();
            }
            _m_hasReward = false;
            _m_blessPlayerNum = 0;
            _m_hasFreeTicket = true;

            ALMsgSys.SendMsg(HotfixMsgType.GENERAL_GOOD_ON_RESET, _msg);

            _refreshFoodRed();
        }

        /// <summary>
        /// The request methods only send; each reply arrives later through the matching protocol
        /// handler above.
        /// </summary>
        public void reqFoodInit()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_205_001_ReqFoodInit());
        }

        public void reqChooseFood(int _foodId)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_205_002_ReqChooseFood(_foodId));
        }

        public void reqEnterRoom()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_205_003_ReqEnterRoom());
        }

        public void reqTakeReward()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_205_004_ReqTakeReward());
        }
    }
}
