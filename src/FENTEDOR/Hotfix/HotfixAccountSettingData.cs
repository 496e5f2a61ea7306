using UnityEngine;
using System.Collections.Generic;
using ALProto;
using AccountSetting;

namespace FENTEDOR.Hotfix
{
    public class HotfixAccountSettingData
    {
        public long intimacyActivityStartTime = 0; //挚友竞速活动开始时间
        public long intimacyActivitySelectConsortId = 0; //挚友竞速活动选择的门派

        /// <summary>
        /// The tip-time fields are strings that all default to the same fixed value on a new
        /// instance.
        /// </summary>
        public string lastOpenFoodActivityLuckTip = "20110101"; //上次打开食物活动幸运宝箱的提示时间
        public string ignoreChooseFoodTip = "20110101"; //探宝时忽略选择食材提示时间

        public long archeryActivityEndTime = 0; //蕾儿射箭活动结束时间
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them without a null
        /// check.
        /// </summary>
        public List<long> archeryOldStageList = new List<long>(); //射箭前已通关关卡列表
        public List<long> archeryEnterStageList = new List<long>(); //进入射箭关卡列表

        public string lastOpenArcheryStoreBoxTime = "20110101"; //上次打开射箭活动幸运宝箱的提示时间

        /// <summary>
        /// The value that a tip-time field holds when its tip is not set for today.
        /// </summary>
        private const string _DEFAULT_TIP_TIME = "20110101";

        /// <summary>
        /// A tip-time field holds the day, as "yyyyMMdd", on which its tip was set: set with true
        /// it holds today, with false the default. It reads true only on that same day.
        /// </summary>
        private static string _getTodayStr()
        {
            return TimeUtil.FromUTCSeconds(TimeUtil.getTimeStampSec()).AddHours(TimeUtil.getServerTimeZone()).ToString("yyyyMMdd");
        }

        private static string _getTipTime(bool _isSet)
        {
            return _isSet ? _getTodayStr() : _DEFAULT_TIP_TIME;
        }

        private static bool _isTipTimeToday(string _tipTime)
        {
            return _tipTime == _getTodayStr();
        }

        public void setIntimacyActivitySelectConsortId(long _consortId)
        {
            intimacyActivitySelectConsortId = _consortId;
        }

        /// <summary>
        /// Stores the current run's start time in the form that ActivityIntimacyComponent
        /// compares it in, so the chosen consort is kept until another run starts. With no
        /// activity info it stores 0.
        /// </summary>
        public void setIntimacyActivityStartTime()
        {
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.INTIMACY_ACTIVITY_ID);
            intimacyActivityStartTime = (info == null) ? 0 : TimeUtil.dateTime2Seconds(info.DtStartTime);
        }

        public bool IgnoreChooseFoodTip
        {
            get { return _isTipTimeToday(ignoreChooseFoodTip); }
        }

        public void setIgnoreChooseFoodTip(bool _isIgnore)
        {
            ignoreChooseFoodTip = _getTipTime(_isIgnore);
        }

        public void setLastOpenFoodActivityLuckTip(bool _isOpen)
        {
            lastOpenFoodActivityLuckTip = _getTipTime(_isOpen);
        }

        /// <summary>
        /// Both archery lists belong to one run of the activity. When the current run's end
        /// time differs from the stored one, a new run has begun: the end time is stored and both
        /// lists are emptied. With no activity info nothing changes.
        /// </summary>
        public void setArcheryActivityEndTime()
        {
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
            if (info == null)
            {
                return;
            }
            long endTime = TimeUtil.dateTime2Seconds(info.DtEndTime);
            if (endTime == archeryActivityEndTime)
            {
                return;
            }
            archeryActivityEndTime = endTime;
            archeryOldStageList.Clear();
            archeryEnterStageList.Clear();
        }

        public void clearArcheryOldStage()
        {
            archeryOldStageList.Clear();
        }

        public bool isArcheryOldStage(long _level)
        {
            return archeryOldStageList.Contains(_level);
        }

        public void addArcheryOldStage(long _level)
        {
            if (!archeryOldStageList.Contains(_level))
            {
                archeryOldStageList.Add(_level);
            }
        }

        public bool isArcheryStageEnter(long _level)
        {
            return archeryEnterStageList.Contains(_level);
        }

        public void addArcheryStageEnter(long _level)
        {
            if (!archeryEnterStageList.Contains(_level))
            {
                archeryEnterStageList.Add(_level);
            }
        }

        /// <summary>
        /// lastOpenArcheryStoreBoxTime read as a flag: true when the store-box window was set
        /// aside today.
        /// </summary>
        public bool LastOpenArcheryStoreBoxTime
        {
            get { return _isTipTimeToday(lastOpenArcheryStoreBoxTime); }
        }

        public void setLastOpenArcheryStoreBoxTime(bool _isSet)
        {
            lastOpenArcheryStoreBoxTime = _getTipTime(_isSet);
        }
    }
}
