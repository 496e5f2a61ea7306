namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Fruit events as GGUIWndCutFruitGame listens for them (same numbers as MSG_HOTFIX_TYPE).
    /// </summary>
    public enum EFruitOp2C
    {
        RetHitFruit = HotfixMsgType.GENERAL_FRUIT_RET_HIT, // 7001
        NewFruitPlate = HotfixMsgType.GENERAL_FRUIT_ON_FRUIT_PLATE_NEW, // 7004
        UpdateReminFruit = HotfixMsgType.GENERAL_FRUIT_ON_FRUIT_PLATE_CHG, // 7006
        UpdateFruitBagMoneyNotify = HotfixMsgType.GENERAL_FRUIT_ON_MONEY_CHG, // 7007
        OnFriendScoreNotify = HotfixMsgType.GENERAL_FRUIT_ON_FRIEND_SCORE_CHG, // 7011
    }
}
