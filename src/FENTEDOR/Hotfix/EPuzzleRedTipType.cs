namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 碎雪成冰(活动1040)的红点id
    /// </summary>
    public enum EPuzzleRedTipType
    {
        ACH_REWARD = 104001,
        FREE_COUNT = 104002,
        REWARD = 104003,
        TREASURE_BOX = 104004,
        FREE_TIME = 104005,
        MAP_DONE_GET = 104006,
    }
}
