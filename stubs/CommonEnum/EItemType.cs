// Stand-in for the client's CommonEnum.EItemType: the kinds of item. Spellings of one kind share
// one value.
namespace CommonEnum
{
    public enum EItemType
    {
        EIT_Nothing = 0,
        ITEM = 1, Item = 1, BagItem = 1, PROP = 1, SHARE = 1,
        MAT = 1, Material = 1,
        MG = 1,
        HERO = 4, EIT_Leader = 4,
        CONSORT_ATTRIBUTE = 5, EIT_Consort = 5,
        STORE_ROOM_BOX = 6, ITEM_BOX = 6,
        ETIEnumChange = 1,
        LockNormal = 8,
        MEMBER_UNION = 9,
        FruitMoney = 12, EIT_Normal = 12,
        FRUIT_ENERGY = 13,
        HorseLasso = 1,
        E_WEAR_ITEM = 15,
        BORDER_PACK = 16,
    }
}
