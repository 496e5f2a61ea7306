namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Mountain event ids as GUIWndMountainHeroSelect listens for them (passed without a cast, so
    /// int constants).
    /// </summary>
    public static class EMsgID
    {
        public const int EMsg_IMsgActivityMountainViewSetHeroRet = HotfixMsgType.Mountain_Dispatch_Hero_Ret; // 2012
    }
}
