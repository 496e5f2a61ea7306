// Stand-in for the client's window message system (global WinMsg, WinMsgType): listeners by the
// client's message type. Spellings of one message share one value, so a message that the host
// side sends reaches every listener of that meaning; where the hotfix names a message by its
// number (the archery game window), the client's number is the value. EALOGMessage, NPGMsgType
// and CLIMsg are the client's names of ALMsgSys messages that hotfix windows listen for: each
// has the number that the hotfix sends it under (src/HotfixMsgType.cs).
using System.Collections.Generic;
using ALPackage;

public enum WinMsgType
{
    ACTIVITY_START = 1, GS2GC_ACTIVITY_START = 1, UPDATE_ACTIVITY_START = 1, WMT_CommonActivityStart = 1, ACTIVITY_IS_STATE_START = 1,
    ACTIVITY_CLOSE = 303, GS2GC_ACTIVITY_CLOSE = 303, UPDATE_ACTIVITY_CLOSE = 303, WMT_CommonActivityClose = 303,
    ACTIVITY_END = 302, WMT_CommonActivityEnd = 302, ACTIVITY_IS_STATE_END = 302,
    ACTIVITY_START_ANNOUNCE = 1,
    ACTIVITY_END_ANNOUNCE_CLOSE = 302, ACTIVITY_END_ANNOUNCE_FORCE_CLOSE = 303,
    BAG_ADD_ITEM = 10, BAG_ADD = 10, BAG_ITEM_ADD = 10, BagItemAdd = 10, ITEM_ADD = 10, EWMT_GET_ITEM = 10, E_PLAYER_SYNC_NEW_ADD_ITEM = 10,
    WMSG_ADD_ITEM_NOTIFY = 10, WMSG_WND_BAG_ADD_ITEM = 10, ePS_ADD_TO_BAG = 10, BAG_ADD_ITEMS = 10,
    BAG_REMOVE_ITEM = 11, BagItemRemove = 11, ITEM_REMOVE = 11, EWMT_REMOVE_ITEM = 11, E_PLAYER_SYNC_ITEM_REMOVE = 11,
    WMSG_DEL_ITEM_NOTIFY = 11, ePS_DEL_FROM_BAG = 11,
    BAG_CHANGE_ITEM = 12, BAG_CHANGE = 12, BAG_ITEM_UPDATE = 12, BagItemUpdate = 12, ITEM_CHG = 12, EWMT_UPDATE_ITEM = 12,
    E_PLAYER_SYNC_ITEM = 12, WMSG_ITEM_NUM_CHANGE = 12, WMSG_WND_BAG_UPDATE_CNT = 12, BAG_UPDATA = 12, BAG_UPDATE_ITEMS = 12,
    BAG_ITEM_RESET = 12, ePS_FORCE_REFRESH_BAG = 12, eProp = 12,
    MONEY_CHG = 13,
    ACTIVITY_SHOP_REFRESH = 20, UI_ACTIVITY_SHOP_REFRESH = 20, ACTIVITY_SHOP_ITEM_REFRESH = 20,
    ACTIVITY_SHOP_ITEM_COUNT_CHG = 21, UI_ACTIVITY_SHOP_ITEM_COUNT_CHG = 21,
    ACTIVITY_BUY_SHOP = 22,
    ACTIVITY_SOURCE_CHG = 23,
    ACHIEVE_CHG = 30, COMMONACT_ACHIEVE_CHG = 30,
    ACHIEVE_REFRESH_ACHIEVE_LIST = 31,
    ACHIEVE_REWARD_GAIN_STATE_CHG = 30,
    COMMONRANK_REWARD_CHANGE = 33, WMT_COMMON_RANK_REWARD_CHG = 33,
    CONSORT_INTIMACY_CHG = 40,
    CLEANUP_SCREEN = 60,
    HOTFIX_RED_TIP_REFRESH = 61,
    MSG_TEAM_RED_TIP_CHG = 519, MSG_TEAM_REMIND_MSG = 500, OnGetTeamRemindMsg = 514, WMT_TEAM_MEMBER_CHG_REMOVE = 72,
    STORE_ROOM_BOX_OPEN_BATCH = 80, STORE_ROOM_BOX_OPEN_ONE = 81, WMSG_ON_SROREROOM_BOX_TIME_OUT = 82,
    WMSG_ON_SROREROOM_BOX_TIME_REQ = 83, WMSG_ON_SROREROOM_BOX_UPDATE = 84, eAddStorePack = 85, eRemoveStorePack = 86,
    WMSG_ON_COMPOSE_COST_SHOW = 90,
    tribePoplutionChg = 91,
}

public static class WinMsg
{
    private static readonly Dictionary<int, List<System.Delegate>> _g_dicListeners = new Dictionary<int, List<System.Delegate>>();

    public static void RegisterMsg(WinMsgType _type, BroadcastCallBack _listener) { ALMsgSys.register(_g_dicListeners, (int)_type, _listener); }
    public static void UnregisterMsg(WinMsgType _type, BroadcastCallBack _listener) { ALMsgSys.unregister(_g_dicListeners, (int)_type, _listener); }
    public static void SendMsg(WinMsgType _type, params object[] _params) { ALMsgSys.send(_g_dicListeners, (int)_type, _params); }
}

public enum EALOGMessage { GCMakeBraceletResult = 1009, GCGetJewelListResult = 1010, GCMakeBraceletPressResult = 1011 }

public enum NPGMsgType { E_GAME_TAME_HORSE_GAIN_RECORD_RSP = 3003, E_GAME_TAME_HORSE_SELECT_GAIN = 3006 }

public enum CLIMsg { SLI_CATCH_HORSE_RESULT = 3004, SLI_BATCH_CATCH_HORSE_RESULT = 3005 }
