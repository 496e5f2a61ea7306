/*
 * Equality and hashing both use the enum's underlying integer: two values are equal only when
 * their numbers match, and the hash is that number.
 */
using Hotfix.HotfixEnum;

namespace Hotfix.HotfixEnum
{
    public class EPuzzleActivityTypeComparer : System.Collections.Generic.IEqualityComparer<EPuzzleActivityType>
    {
        public bool Equals(EPuzzleActivityType x, EPuzzleActivityType y)
        {
            return x == y;
        }

        public int GetHashCode(EPuzzleActivityType obj)
        {
            return (int)obj;
        }
        public static int g_iEnumCount = 3;
    }

}
