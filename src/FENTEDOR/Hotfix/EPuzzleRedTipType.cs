/*
 * Gives each crystal puzzle red tip id an explicit value, so reordering the members does not
 * change them.
 */
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 碎雪成冰(活动1040)的红点id (HotfixConst.RED_TIP_CRYSTAL_PUZZLE_*)
    /// </summary>
    public enum EPuzzleRedTipType
    {
        ACH_REWARD = 24002,
        FREE_COUNT = 24003,
        REWARD = 24005,
        TREASURE_BOX = 24006,
        FREE_TIME = 24007,
        MAP_DONE_GET = 24004,
    }
}
