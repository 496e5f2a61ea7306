/*
 * Evaluates hotfix player conditions by a type string. C_HOTFIX_CON_EXA goes to its own class,
 * which always returns true, while any other type logs an error and returns false.
 */
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    ///玩家热更新条件
    public class HotfixPlayerCondition_C_HOTFIX_CON_EXA
    {
        public static bool isEnable(PlayerVariableVarInfo _varVariableInfo, string _info)
        {
            return true;
        }
    }

    ///玩家热更新条件
    public class HotfixPlayerCondition
    {
        /// <summary>
        /// ///脚本调用的，表示这个热更条件是什么
        /// </summary>
        public static bool isEnable(PlayerVariableVarInfo _varVariableInfo, string _type, string _info)
        {
            // The comparison is exact and case-sensitive, so a misspelt type falls through to the
            // error.
            if(_type == "C_HOTFIX_CON_EXA")
            {
                return HotfixPlayerCondition_C_HOTFIX_CON_EXA.isEnable(_varVariableInfo, _info);
            }

            global::Debug.LogError("热更条件类型：" + _type + " 未定义，请确认是否填写正确（ C_HOTFIX_CONDITION:热更条件类型:参数），或者让程序添加解析");
            return false; 
        }
    }
}
