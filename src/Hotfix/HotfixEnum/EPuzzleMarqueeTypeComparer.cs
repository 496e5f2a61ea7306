/*
 * Equality and hashing both use the enum's underlying integer: two values are equal only when
 * their numbers match, and the hash is that number.
 */
using Hotfix.HotfixEnum;

namespace Hotfix.HotfixEnum
{
    public class EPuzzleMarqueeTypeComparer : System.Collections.Generic.IEqualityComparer<EPuzzleMarqueeType>
    {
        public bool Equals(EPuzzleMarqueeType x, EPuzzleMarqueeType y)
        {
            return x == y;
        }

        public int GetHashCode(EPuzzleMarqueeType obj)
        {
            return (int)obj;
        }
        public static int g_iEnumCount = 4;
    }

}
