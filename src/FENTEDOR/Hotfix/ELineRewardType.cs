namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 连线奖励的状态; 为0不能领取 (the pages pass NORMAL for it, the crystal line item tests NONE).
    /// </summary>
    public enum ELineRewardType
    {
        NONE,
        NORMAL = NONE,
        CAN_RECEIVE,
        RECEIVEED,
    }
}
