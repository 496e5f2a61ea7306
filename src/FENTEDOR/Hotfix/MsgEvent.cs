namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Puzzle event ids as GUIWndPuzzleMain and GUIWndPuzzleHelpFriendRequest listen for them
    /// (passed without a cast, so int constants); sent by ActivityPuzzleComponent.
    /// </summary>
    public static class MsgEvent
    {
        public const int PUZZLE_REFRESH_REQUEST_PLAYERINFO = HotfixMsgType.PUZZLE_ON_HELP_CHG; // 4010
        public const int PUZZLE_REQUEST_CUBEINFO = HotfixMsgType.PUZZLE_RET_LOG; // 4015
    }
}
