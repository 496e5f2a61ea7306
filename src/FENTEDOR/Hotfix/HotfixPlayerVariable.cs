/*
 * Maps a counter type string to its value getter. Only ACTIVITY_FUND is handled, and it forwards
 * the sub id; any other type logs an error and gives 0.
 */
using UnityEngine;
using FENTEDOR.Hotfix;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 热更计数器专用的get set功法，由策划定义 
    /// </summary>
    public class HotfixPlayerVariable
    {
        public static long PlayerVariableValue(string _type,long _subId) {
            if (_type == HotfixPlayerVariableType.ACTIVITY_FUND) {
                return HotfixPlayerVariable_ACTIVITY_FUND.PlayerVariableValue(_subId);
            }
            

            Debug.LogError("热更计数类型："+_type+ " 未定义，请确认是否填写正确（CS_COUNTER_STR:计数器INT值CS_COUNTER_STR@计数器STR值@refId），或者让程序添加解析");
            return 0;
        }
        
    }
}
