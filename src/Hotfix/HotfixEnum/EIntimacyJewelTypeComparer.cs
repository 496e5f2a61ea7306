/*
 * Equality and hashing both use the enum's underlying integer: two values are equal only when
 * their numbers match, and the hash is that number.
 */
using Hotfix.HotfixEnum;

namespace Hotfix.HotfixEnum
{
    public class EIntimacyJewelTypeComparer : System.Collections.Generic.IEqualityComparer<EIntimacyJewelType>
    {
        public bool Equals(EIntimacyJewelType x, EIntimacyJewelType y)
        {
            return x == y;
        }

        public int GetHashCode(EIntimacyJewelType obj)
        {
            return (int)obj;
        }
        public static int g_iEnumCount = 5;
    }

}
