namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 限时礼包奖励的领取状态
    /// </summary>
    public enum EOnTimeStatus
    {
        NORMAL,
        CAN_REWARD,
    }
}
