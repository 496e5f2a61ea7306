/*
 * Tracks a timed online-reward activity on the client. It asks the game server for the gift
 * schedule, keeps today's and the next day's gift sections as OnTimeGiftInfo objects, and keeps a
 * red-tip badge count current. Server replies arrive through the public handler methods, which
 * rebuild or update the lists and broadcast ALMsgSys messages for the UI. Window messages for
 * activity start and close either re-request the data or zero the badge. A timer task, created
 * once init data arrives and stopped by clear, recomputes the badge from the stored gift times.
 */
using System;
using System.Collections.Generic;

using Hotfix.GC2GS.p208_OnTimeGiftOp;
using Hotfix.GS2GC.p208_OnTimeGiftOp;
using Hotfix.HotfixCommon;
using Common;

using ALBasicProtocolPack;
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class ActivityGeneralOnTimeGiftComponent : BaseComponent
    {
        public new const string NAME = "ActivityGeneralOnTimeGiftComponent";

        /// <summary>
        /// Set true only when the server's init reply is handled; clear resets it to false.
        /// </summary>
        bool _m_bIsInited;

        /// <summary>
        /// Today's gift sections in server order; getLastInfo relies on that order.
        /// </summary>
        List<OnTimeGiftInfo> _m_giftInfoList = new List<OnTimeGiftInfo>();
        List<OnTimeGiftInfo> _m_giftNextDayInfoList = new List<OnTimeGiftInfo>();

        /// <summary>
        /// Handle of the badge task. It is always discarded before a new one is made, so repeated
        /// init replies leave a single task.
        /// </summary>
        NPMonoTaskTimerAction _m_ftTimerTaskRed;
        public override string componentName { get { return NAME; } }
        public bool isInited { get { return _m_bIsInited; } }

        /// <summary>
        /// Registers the activity listeners and then sends the init request. The reply goes to
        /// OnTimeGiftInit, which calls setInitDone.
        /// </summary>
        protected override void _dealInit()
        {
            if(_AALMonoMain.instance.showDebugOutput)
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityGeneralOnTimeGiftComponent deal init", Time.frameCount));

            WinMsg.RegisterMsg(WinMsgType.UPDATE_ACTIVITY_START, _onActivityStart);
            WinMsg.RegisterMsg(WinMsgType.UPDATE_ACTIVITY_CLOSE, _onActivityClose);
            ReqOnTimeGiftInit();
        }
        protected override void _onDiscard()
        {
            // Listeners are removed before clear so a late start message cannot send a fresh
            // request for a discarded component.
            WinMsg.UnregisterMsg(WinMsgType.UPDATE_ACTIVITY_START, _onActivityStart);
            WinMsg.UnregisterMsg(WinMsgType.UPDATE_ACTIVITY_CLOSE, _onActivityClose);

            clear();
            if (_AALMonoMain.instance.showDebugOutput)
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityGeneralOnTimeGiftComponent discard", Time.frameCount));
        }

        protected override void _onInitDone()
        {
        }
        protected override void _onInitFail()
        {
        }

        /// <summary>
        /// Empties both lists and stops the badge task, but keeps the listeners; a later activity
        /// start or init reply refills the state.
        /// </summary>
        public void clear()
        {
            _m_bIsInited = false;
            if(_m_giftInfoList != null)
            {
                _m_giftInfoList.Clear();
            }
            if (_m_giftNextDayInfoList != null)
            {
                _m_giftNextDayInfoList.Clear();
            }
            _discardUpdateTaskRed();
        }
        private void _onActivityClose(params object[] _obj)
        {
            if (_obj == null || _obj.Length == 0)
                return;
            // The first payload element must be a boxed long. A boxed int here would make the cast
            // throw.
            if((long)_obj[0] == HotfixConst.LIMIT_GIFT_ONLINE_REWARD)
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_RAMADAN_ONLINE, 0);
            }
        }
        private void _onActivityStart(params object[] _params)
        {
            if (_params == null || _params.Length < 1)
                return;
            if ((long)_params[0] == HotfixConst.LIMIT_GIFT_ONLINE_REWARD)
            {
                ReqOnTimeGiftInit();
            }
        }
        /// <summary>
        /// Returns the first unclaimed gift whose start or end still lies ahead on the
        /// realtimeSinceStartup clock, so it can be either upcoming or currently open. For example,
        /// at 100 s a gift with start 90 and end 130 gives 130 - 100 = 30 &gt; 0 and is returned.
        /// One with start 50 and end 80 is skipped.
        /// </summary>
        public OnTimeGiftInfo getCurInfo()
        {
            if (_m_giftInfoList == null)
                return null;
            foreach(OnTimeGiftInfo info in _m_giftInfoList)
            {
                if (info == null)
                    continue;
                if (info.hasTakeReward)
                    continue;
                if (info.time2StartMs - Time.realtimeSinceStartup > 0 || info.time2EndMs - Time.realtimeSinceStartup > 0)
                    return info;
            }
            return null;
        }
        /// <summary>
        /// Returns null when no next-day sections were sent.
        /// </summary>
        public OnTimeGiftInfo getNextDayFirstInfo()
        {
            if (_m_giftNextDayInfoList == null || _m_giftNextDayInfoList.Count == 0)
                return null;
            return _m_giftNextDayInfoList[0];
        }
        public OnTimeGiftInfo getLastInfo()
        {
            if (_m_giftInfoList == null || _m_giftInfoList.Count == 0)
                return null;
            return _m_giftInfoList[_m_giftInfoList.Count - 1];
        }
        private void _discardUpdateTaskRed()
        {
            if (_m_ftTimerTaskRed != null)
                _m_ftTimerTaskRed.discard();
            _m_ftTimerTaskRed = null;
        }
        /// <summary>
        /// The old task is dropped first so a second init reply does not add a second badge
        /// updater.
        /// </summary>
        private void _initUpdateTaskRed()
        {
            _discardUpdateTaskRed();
            _m_ftTimerTaskRed = NPMonoTaskTimerAction.makeFrameTask(setOnTimeRed, 1);
        }
        private void setOnTimeRed()
        {
            // The badge is updated only while activity 16 is running; in any other state the badge
            // count is left as it is.
            if (NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.LIMIT_GIFT_ONLINE_REWARD) != EActivityStatus.ACTIVITYSTATUS_START)
                return;
            // Because of the break, the count is only ever 0 or 1, meaning at least one gift is
            // claimable now.
            int _iRedCount = 0;
            if (_m_giftInfoList != null)
            {
                foreach (OnTimeGiftInfo info in _m_giftInfoList)
                {
                    if (info.isCanRewardTime() && !info.hasTakeReward)
                    {
                        _iRedCount++;
                        break;
                    }
                }
            }
            RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_RAMADAN_ONLINE, _iRedCount);
        }

        //OnTimeGiftOp
        #region GS2GC.OnTimeGiftInit
        public void OnTimeGiftInit(GS2GC_208_001_RetOnTimeGiftInit _msg)
        {
            // The component is flagged inited and setInitDone is called before the lists are
            // rebuilt from the message.
            _m_bIsInited = true;
            setInitDone();
            if (_m_giftInfoList != null)
                _m_giftInfoList.Clear();
            if (_m_giftNextDayInfoList != null)
                _m_giftNextDayInfoList.Clear();
            // Each section's times are converted against the current realtimeSinceStartup, so the
            // stored absolute times reflect when this reply was handled.
            foreach (OnTimeGift_Section _section in _msg.getAllInfo().getSectionList())
            {
                _m_giftInfoList.Add(new OnTimeGiftInfo(_section));
            }
            foreach (OnTimeGift_Section _section in _msg.getAllInfo().getNextDaySectionList())
            {
                _m_giftNextDayInfoList.Add(new OnTimeGiftInfo(_section));
            }
            // The badge task starts only here, after real data exists.
            _initUpdateTaskRed();
            if (_AALMonoMain.instance.showDebugOutput)
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityGeneralOnTimeGiftComponent got server data", Time.frameCount));
        }
        #endregion
        #region GS2GC.OnTimeGiftOp
        /// <summary>
        /// An error code shows the error tip and broadcasts nothing. On success, the local list is
        /// left unchanged, and the gift is marked claimed by OnRewardTooken.
        /// </summary>
        public void RetTakeReward(GS2GC_208_002_RetTakeReward _msg)
        {
            if (_msg.getErrCode() != (int)Common.EErrCode.ERRCODE_SUCCESS)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }
            ALMsgSys.SendMsg((uint)EMsgOnTimeGift.Get_success, _msg);
        }
        /// <summary>
        /// The day-change push rebuilds both lists as the init reply does, but leaves the init flag
        /// and badge task alone. The running task reads the new list.
        /// </summary>
        public void RetTakeReward(GS2GC_208_050_OnCrossDay _msg)
        {
            if (_m_giftInfoList != null)
                _m_giftInfoList.Clear();
            foreach (OnTimeGift_Section _section in _msg.getAllInfo().getSectionList())
            {
                _m_giftInfoList.Add(new OnTimeGiftInfo(_section));
            }
            if (_m_giftNextDayInfoList != null)
                _m_giftNextDayInfoList.Clear();
            foreach (OnTimeGift_Section _section in _msg.getAllInfo().getNextDaySectionList())
            {
                _m_giftNextDayInfoList.Add(new OnTimeGiftInfo(_section));
            }
            ALMsgSys.SendMsg((uint)EMsgOnTimeGift.Global_cross_day, _msg);
        }
        /// <summary>
        /// Marks the first gift with the matching id as claimed. The hide-button message is sent
        /// even if no id matches.
        /// </summary>
        public void OnRewardTooken(GS2GC_208_051_OnRewardTooken _msg)
        {
            if (_m_giftInfoList == null)
                return;
            foreach(OnTimeGiftInfo _info in _m_giftInfoList)
            {
                if(_info != null && _info.id == _msg.getId())
                {
                    _info.update(true);
                    break;
                }
            }
            ALMsgSys.SendMsg((uint)EMsgOnTimeGift.Hide_get_button, _msg);
        }
        #endregion
        /// <summary>
        /// Fire-and-forget request; the reply is handled by OnTimeGiftInit.
        /// </summary>
        public void ReqOnTimeGiftInit()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_208_001_ReqOnTimeGiftInit());
        }
        /// <summary>
        /// The reply comes back through RetTakeReward with the 208_002 message.
        /// </summary>
        public void ReqTakeReward(int _id)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_208_002_ReqTakeReward(_id));
        }
    }
    /// <summary>
    /// One gift section, with its server-relative offsets converted to absolute times in seconds on
    /// Unity's realtimeSinceStartup clock.
    /// </summary>
    public class OnTimeGiftInfo
    {
        int _m_id;
        long _m_time2StartMs;               //开始时间点
        long _m_time2EndMs;                 //结束时间点
        bool _m_hasTakeReward;              //是否领取
        List<Common_ItemInfo> _m_itemList;
        DateTime _m_dtStartTime;
        DateTime _m_dtEndTime;


        public DateTime dtStartTime { get { return _m_dtStartTime; } }
        public DateTime dtEndTime { get { return _m_dtEndTime; } }
        public int id { get { return _m_id; } }
        public long time2StartMs { get { return _m_time2StartMs; } }
        public long time2EndMs { get { return _m_time2EndMs; } }
        public bool hasTakeReward { get { return _m_hasTakeReward; } }
        public List<Common_ItemInfo> itemList { get { return _m_itemList; } }

        public OnTimeGiftInfo(OnTimeGift_Section _giftSection)
        {
            // With a null section, every field keeps its default: id 0, times 0, and itemList
            // null.
            if (_giftSection == null)
                return;
            _m_id = _giftSection.getId();                     
            // Server offset in ms divided by 1000 plus the current realtime, rounded up. For
            // example, an offset of 5000 ms at realtime 12.3 s gives 5 + 12.3 = 17.3, which is
            // stored as 18.
            _m_time2StartMs = (long)Math.Ceiling(_giftSection.getTime2StartMs() / 1000f + Time.realtimeSinceStartup);
            _m_time2EndMs = (long)Math.Ceiling(_giftSection.getTime2EndMs() / 1000f + Time.realtimeSinceStartup);
            _m_hasTakeReward = _giftSection.getHasTakeReward();                  
            _m_itemList = new List<Common_ItemInfo>();
            // Items are copied into a list owned by this object, so later changes to the section's
            // list do not show here.
            _m_itemList.AddRange(_giftSection.getItemList());
            // The DateTime values come from the same raw offsets through TimeUtil and are each
            // moved 500 ms later. They are separate from the seconds-based fields that
            // isCanRewardTime uses.
            _m_dtStartTime = TimeUtil.FromIntervalMilliseconds(_giftSection.getTime2StartMs());
            _m_dtEndTime = TimeUtil.FromIntervalMilliseconds(_giftSection.getTime2EndMs());
            _m_dtStartTime = _m_dtStartTime.AddMilliseconds(500);
            _m_dtEndTime = _m_dtEndTime.AddMilliseconds(500);
        }

        public void update(bool _hasTakeReward)
        {
            _m_hasTakeReward = _hasTakeReward;
        }
        /// <summary>
        /// Open means start &lt;= now &lt; end in seconds. With start 18 and end 48, a now of 18
        /// returns true and a now of 48 returns false.
        /// </summary>
        public bool isCanRewardTime()
        {
            if (time2StartMs - Time.realtimeSinceStartup <= 0 && time2EndMs - Time.realtimeSinceStartup > 0)
                return true;
            return false;
        }
    }
}
