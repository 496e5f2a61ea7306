namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Mountain events as GUIWndMountainMakeManigan listens for them; sent as 2001 to 2013 by
    /// ActivityMountainComponent and MountainGameData.
    /// </summary>
    public enum EMgNetMsg
    {
        GC2GS_PlacePole_Ret = HotfixMsgType.Mountain_Ret_Place_Pole, // 2001
        GC2GS_PlacePole = HotfixMsgType.Mountain_Pole_Section, // 2003, the pole sections changed
        GC2GS_RoundStart_Ret = HotfixMsgType.Mountain_Ret_Round_Start, // 2009
        GC2GS_FinishPole_Ret = HotfixMsgType.Mountain_Ret_End_Pole, // 2013
    }
}
