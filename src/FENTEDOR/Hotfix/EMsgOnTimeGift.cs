namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// On-time gift events sent by ActivityGeneralOnTimeGiftComponent; GUIWndGeneralActivityLimitGift
    /// listens on 8001 to 8003.
    /// </summary>
    public enum EMsgOnTimeGift
    {
        Get_success = HotfixMsgType.GENERAL_ON_TIME_GIFT_REWARD_RET, // 8001
        Global_cross_day = HotfixMsgType.GENERAL_ON_TIME_GIFT_REWARD_RESET, // 8002
        Hide_get_button = HotfixMsgType.GENERAL_ON_TIME_GIFT_REWARD_UPDATE, // 8003
    }
}
