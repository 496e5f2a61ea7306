/*
 * Equality and hashing both use the enum's underlying integer: two values are equal only when
 * their numbers match, and the hash is that number.
 */
using Hotfix.HotfixEnum;

namespace Hotfix.HotfixEnum
{
    public class EMountAlignGradeComparer : System.Collections.Generic.IEqualityComparer<EMountAlignGrade>
    {
        public bool Equals(EMountAlignGrade x, EMountAlignGrade y)
        {
            return x == y;
        }

        public int GetHashCode(EMountAlignGrade obj)
        {
            return (int)obj;
        }
        public static int g_iEnumCount = 4;
    }

}
