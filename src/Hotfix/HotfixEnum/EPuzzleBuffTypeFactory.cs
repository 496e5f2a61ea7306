/*
 * Maps an exact, case-sensitive name string to the matching EPuzzleBuffType value. For example,
 * "ADD_WEIGHT" gives ADD_WEIGHT, but "add_weight" gives NONE. Any other input falls back to NONE,
 * including the empty string and null, so an unrecognised name gives the same result as "NONE".
 */
namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// 枚举拼图Buff类型工厂(该类代码自动生成不要做任何手动修改)
    /// </summary>
    public static class EPuzzleBuffTypeFactory
    {
        /// <summary>
        /// 根据stirng生成 枚举拼图Buff类型
        /// </summary>
        public static EPuzzleBuffType CreateEnum(string _string)
        {
            switch(_string)
            {
                case "NONE":
                    return EPuzzleBuffType.NONE;
                case "DOUBLE":
                    return EPuzzleBuffType.DOUBLE;
                case "ADD_WEIGHT":
                    return EPuzzleBuffType.ADD_WEIGHT;
                case "EXCLUDE_ITEM":
                    return EPuzzleBuffType.EXCLUDE_ITEM;
                case "TREASURE_BOX":
                    return EPuzzleBuffType.TREASURE_BOX;
            }
            return EPuzzleBuffType.NONE;
        }
    }
}
