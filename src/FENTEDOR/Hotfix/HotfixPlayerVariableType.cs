/*
 * Defines one string constant per counter type, matched by
 * HotfixPlayerVariable.PlayerVariableValue.
 */
using UnityEngine;
using FENTEDOR.Hotfix;

//热更计数类型，保证新增计数类型不会混乱
namespace FENTEDOR.Hotfix
{
    public class HotfixPlayerVariableType
    {
        public const string ACTIVITY_FUND = "ACTIVITY_FUND"; //活动计数-基金
    }
}
