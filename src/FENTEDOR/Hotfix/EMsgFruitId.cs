namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Fruit events as GUIWndFruitPlatter and GUIWndFruitPlatterItem listen for them (same numbers
    /// as MSG_HOTFIX_TYPE).
    /// </summary>
    public enum EMsgFruitId
    {
        em_msg_fruit_info_change = HotfixMsgType.GENERAL_FRUIT_ON_FRUIT_INFO_CHG, // 7003
        em_msg_fruit_platter_info_change = HotfixMsgType.GENERAL_FRUIT_ON_FRUIT_PLATE_EXCHANGE_CHG, // 7005
        em_msg_fruit_platter_count_change = HotfixMsgType.GENERAL_FRUIT_ON_EXCHANGE_PLATE_COUNT_CHG, // 7014
    }
}
