/*
 * Maps an exact, case-sensitive name string to the matching EMountAlignGrade value. Any other
 * input falls back to NONE, including lowercase names, the empty string and null. So an
 * unrecognised name gives the same result as a literal "NONE".
 */
namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// 枚举篮框位置评级工厂(该类代码自动生成不要做任何手动修改)
    /// </summary>
    public static class EMountAlignGradeFactory
    {
        /// <summary>
        /// 根据stirng生成 枚举篮框位置评级
        /// </summary>
        public static EMountAlignGrade CreateEnum(string _string)
        {
            switch(_string)
            {
                case "NONE":
                    return EMountAlignGrade.NONE;
                case "GOOD":
                    return EMountAlignGrade.GOOD;
                case "GREAT":
                    return EMountAlignGrade.GREAT;
                case "PERFECT":
                    return EMountAlignGrade.PERFECT;
            }
            return EMountAlignGrade.NONE;
        }
    }
}
