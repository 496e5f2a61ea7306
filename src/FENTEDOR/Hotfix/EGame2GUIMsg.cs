namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Fruit events as GUIWndFruitBusiness listens for them (same numbers as MSG_HOTFIX_TYPE).
    /// </summary>
    public enum EGame2GUIMsg
    {
        ItemList = HotfixMsgType.GENERAL_FRUIT_ON_FRUIT_INFO_CHG, // 7003
        ExchangeItem = HotfixMsgType.GENERAL_FRUIT_ON_MONEY_CHG, // 7007
        FruitShopItems = HotfixMsgType.GENERAL_FRUIT_ON_SHOP_LIST_RET, // 7008
        BuyFruit = HotfixMsgType.GENERAL_FRUIT_ON_SHOP_BUY_RET, // 7009
        SellFruit = HotfixMsgType.GENERAL_FRUIT_ON_SHOP_SELL_RET, // 7010
    }
}
