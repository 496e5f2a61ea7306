/*
 * Equality and hashing both use the enum's underlying integer: two values are equal only when
 * their numbers match, and the hash is that number.
 */
using Hotfix.HotfixEnum;

namespace Hotfix.HotfixEnum
{
    public class EMountPloeGradeComparer : System.Collections.Generic.IEqualityComparer<EMountPloeGrade>
    {
        public bool Equals(EMountPloeGrade x, EMountPloeGrade y)
        {
            return x == y;
        }

        public int GetHashCode(EMountPloeGrade obj)
        {
            return (int)obj;
        }
        public static int g_iEnumCount = 6;
    }

}
