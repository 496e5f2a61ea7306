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
    }
}
