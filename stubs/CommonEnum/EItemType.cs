// Stand-in for the client's CommonEnum.EItemType: the kinds of item. Spellings of one kind share
// one value.
namespace CommonEnum
{
    public enum EItemType
    {
        EIT_Nothing = 0,
        ITEM = 1, Item = 1, BagItem = 1, PROP = 1, EIT_Normal = 1,
        MAT = 2, Material = 2,
        MG = 3,
        HERO = 4, EIT_Leader = 4,
        CONSORT_ATTRIBUTE = 5, EIT_Consort = 5,
        STORE_ROOM_BOX = 6,
        ETIEnumChange = 7,
        LockNormal = 8,
        MEMBER_UNION = 9,
        SHARE = 10,
        ITEM_BOX = 11,
        FruitMoney = 12,
        FRUIT_ENERGY = 13,
        HorseLasso = 14,
        E_WEAR_ITEM = 15,
        BORDER_PACK = 16,
    }
}
