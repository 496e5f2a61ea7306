namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Tame-horse event ids sent by ActivityTameHorseComponent on ALMsgSys; the numbers are the
    /// horse-taming block of HotfixMsgType (3001 to 3006).
    /// </summary>
    public static class HotfixMsgID
    {
        public const int C_TameHorse_Horse_Update = HotfixMsgType.TameHorse_On_Horse_List_Sync; // 3001, after the horse list reply
        public const int C_TameHorse_Bag_Update = HotfixMsgType.TameHorse_On_Horse_List_Chg; // 3002, whenever the horse list is replaced
        public const int C_TameHorse_Gain_Record_Update = HotfixMsgType.TameHorse_On_Get_Gain_Record; // 3003, GUIWndTameHorseGainRecord
        public const int C_TameHorse_Catch_To_Show = HotfixMsgType.TameHorse_On_Ret_Catch_Horse_Result; // 3004, TameHorseGameMgr single catch
        public const int C_TameHorse_Batch_To_Show = HotfixMsgType.TameHorse_On_Ret_Batch_Catch_Horse_Result; // 3005, TameHorseGameMgr batch catch
    }
}
