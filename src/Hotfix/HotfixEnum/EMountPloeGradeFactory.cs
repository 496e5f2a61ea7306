/*
 * Maps an exact, case-sensitive name string to the matching EMountPloeGrade value. For example,
 * "SS" gives SS, but "ss" or "S " gives NONE. Any other input falls back to NONE, including the
 * empty string and null, so an unrecognised name gives the same result as "NONE".
 */
namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// 枚举猛兽孔位评级工厂(该类代码自动生成不要做任何手动修改)
    /// </summary>
    public static class EMountPloeGradeFactory
    {
        /// <summary>
        /// 根据stirng生成 枚举猛兽孔位评级
        /// </summary>
        public static EMountPloeGrade CreateEnum(string _string)
        {
            switch(_string)
            {
                case "NONE":
                    return EMountPloeGrade.NONE;
                case "B":
                    return EMountPloeGrade.B;
                case "A":
                    return EMountPloeGrade.A;
                case "S":
                    return EMountPloeGrade.S;
                case "SS":
                    return EMountPloeGrade.SS;
                case "SSS":
                    return EMountPloeGrade.SSS;
            }
            return EMountPloeGrade.NONE;
        }
    }
}
