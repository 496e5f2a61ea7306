namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Crystal puzzle box events as GUIWndCrystalPuzzleBox listens for them (same numbers as
    /// CConstHotfix).
    /// </summary>
    public enum _ENetMsgID_define
    {
        SC_PUZZLE_TREASURE_BOX_UPDATE = HotfixMsgType.CRYSTAL_PUZZLE_ON_BOX_CHG, // 15006
        CS_PUZZLE_TREASURE_BOX_HELP = HotfixMsgType.CRYSTAL_PUZZLE_RET_BOX_HELP_SUC, // 15016
    }
}
