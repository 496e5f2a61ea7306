/*
 * Names the crystal puzzle events by the HotfixMsgType message ids they equal. A window can
 * therefore use an EASSArg member where the int id it listens on is expected. The trailing number
 * on each line is that id's value.
 */
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Crystal puzzle events as GUIWndCrystalPuzzleCrystalPage listens for them (same numbers as
    /// CConstHotfix; 15019 and 15022 come from GUIWndCrystalPuzzleRollReward).
    /// </summary>
    public enum EASSArg
    {
        /// <summary>
        /// Each member's value must stay equal to its HotfixMsgType constant, because sender and
        /// listener match on the number alone. 15001 and 15002 are the replies to a single roll and
        /// a ten roll.
        /// </summary>
        On_GS2GC_204_102_RetRollOne = HotfixMsgType.CRYSTAL_PUZZLE_RET_ROLL_ONE, // 15001
        On_GS2GC_204_103_RetRolTen = HotfixMsgType.CRYSTAL_PUZZLE_RET_ROLL_TEN, // 15002
        OnUpdateOpenCubeCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_ON_CUBE_CHG, // 15004
        OnUpdateHadGetRewardBuffCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_ON_BUFF_CHG, // 15005
        OnUpdateTreasureBoxCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_ON_BOX_CHG, // 15006
        OnUpdateHadGetRewardLineCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_ON_LINE_CHG, // 15007
        OnResetMapCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_ON_MAP_REST, // 15008
        OnUpdateFreeDiceCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_ON_FREE_CHG, // 15009
        OnChooseBuffCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_ON_BUFF_CHOOSE, // 15013
        OnGetFreeTimeDoneCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_FREE_TIME_DONE, // 15018
        OnSfxLineShow = HotfixMsgType.CRYSTAL_PUZZLE_LINE_REWARD_SHOW, // 15019
        OnAllOpenMapCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_ON_MAP_CLEAN_CHG, // 15020
        /// <summary>
        /// The ids here are not contiguous. Only the events the page handles are named, and no
        /// value repeats.
        /// </summary>
        OnMapAllOpenRewardReceive = HotfixMsgType.CRYSTAL_PUZZLE_RET_MAP_CLEAN_REWARD, // 15021
        OnRetragchEventBuffCrystalPuzzleMapInfo = HotfixMsgType.CRYSTAL_PUZZLE_EVENT_SFX_SHOW, // 15022
        OnActivityInit = HotfixMsgType.CRYSTAL_PUZZLE_ON_ACTIVITY_INIT, // 15023
    }
}
