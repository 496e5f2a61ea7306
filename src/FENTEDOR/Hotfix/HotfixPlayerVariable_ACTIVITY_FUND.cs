/*
 * Value getter for the ACTIVITY_FUND counter; it returns 0 for every activity id.
 */
using UnityEngine;
using FENTEDOR.Hotfix;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 活动计数-基金（类名规则：HotfixPlayerVariable_+计数器大写功能名称）
    /// </summary>
    public class HotfixPlayerVariable_ACTIVITY_FUND
    {
        public static long PlayerVariableValue(long _activityId) {
            return 0;
        }
    }
}
