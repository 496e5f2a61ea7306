/*
 * Equality and hashing both use the enum's underlying integer: two values are equal only when
 * their numbers match, and the hash is that number.
 */
using Hotfix.HotfixEnum;

namespace Hotfix.HotfixEnum
{
    public class EPuzzleBuffTypeComparer : System.Collections.Generic.IEqualityComparer<EPuzzleBuffType>
    {
        public bool Equals(EPuzzleBuffType x, EPuzzleBuffType y)
        {
            return x == y;
        }

        public int GetHashCode(EPuzzleBuffType obj)
        {
            return (int)obj;
        }
        public static int g_iEnumCount = 5;
    }

}
