/*
 * Equality and hashing both use the enum's underlying integer: two values are equal only when
 * their numbers match, and the hash is that number.
 */
using Hotfix.HotfixEnum;

namespace Hotfix.HotfixEnum
{
    public class EIntimacyBraceletGradeComparer : System.Collections.Generic.IEqualityComparer<EIntimacyBraceletGrade>
    {
        public bool Equals(EIntimacyBraceletGrade x, EIntimacyBraceletGrade y)
        {
            return x == y;
        }

        public int GetHashCode(EIntimacyBraceletGrade obj)
        {
            return (int)obj;
        }
        public static int g_iEnumCount = 6;
    }

}
