// Stand-ins for the client's common helpers and codes that the hotfix calls: TimeUtil (on the
// host clock's day), the monobehaviour main's flags, the error codes and message delegates.
using System;

public delegate void BroadcastCallBack(object[] _params);

namespace FENTEDOR
{
    public static class TimeUtil
    {
        /// <summary>Host side: the server time at host clock zero.</summary>
        public static DateTime serverStartTime = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime now { get { return serverStartTime.AddSeconds(UnityEngine.Time.realtimeSinceStartup); } }

        public static long getTimeStampSec() { return dateTime2Seconds(now); }

        public static long dateTime2Seconds(DateTime _time) { return (long)(_time - DateTime.UnixEpoch).TotalSeconds; }

        public static DateTime FromUTCMilliseconds(long _ms) { return DateTime.UnixEpoch.AddMilliseconds(_ms); }

        /// <summary>The time _ms milliseconds from now.</summary>
        public static DateTime FromIntervalMilliseconds(long _ms) { return now.AddMilliseconds(_ms); }
    }

    public enum EErrorCode { ERROR_SUCCESS = 0 }
}

namespace ALPackage
{
    public class _AALMonoMain
    {
        public static _AALMonoMain instance { get { return ALMonoMain.instance; } }

        public bool showDebugOutput;

        private static long _g_serialize;

        public static long newObjSerialzie() { return ++_g_serialize; }
    }

    public class ALMonoMain : _AALMonoMain
    {
        public static new readonly ALMonoMain instance = new ALMonoMain();
    }
}

namespace CommonEnum
{
    public enum ERROR_CODE { NONE = 0 }
    public enum ePath { Start }

    public enum EREFDATAREDTIPID
    {
        INTIMACY_ACHIEVE = 23001, INTIMACY_BRACELET_TAB, INTIMACY_ENTRANCE_HAVE_JEWEL, INTIMACY_ENTRANCE_UNFINISH_BRACELET,
        INTIMACY_NECKLACE_TAB, INTIMACY_REWARD, INTIMACY_SHOP_REFRESH,
    }
}

namespace Common
{
    public enum EErrCode { ERRCODE_SUCCESS = 0 }
}

namespace FENTEDOR
{
    /// <summary>The client's own badge ids that the hotfix sets.</summary>
    public enum ERedTipId
    {
        FRUITS_ENTRENCE_ICON = 22101, FRUITS_EXCHANGE = 22102, IPENUTS_EXCHANGE_MONEY = 22103, IPENUTS_EXCHANGE_QHB = 22104,
    }

    /// <summary>
    /// Which of the two exchange costs the player can pay now: the item cost (taken first) or the
    /// money cost.
    /// </summary>
    public static class ExchangeState
    {
        public enum E_AF_STATE { ESAS_None, ESAS_OnlyQhb, ESAS_OnlyMoney }

        public static E_AF_STATE getState(CommonItem _item, CommonCostItem _cost, CommonCostItem _showCost, CommonCostItem _moneyCost, long _money)
        {
            if (null != _cost && NPGCommon.getItemCount(_cost.item) >= _cost.count)
                return E_AF_STATE.ESAS_OnlyQhb;
            if (null != _moneyCost && _money >= _moneyCost.count)
                return E_AF_STATE.ESAS_OnlyMoney;
            return E_AF_STATE.ESAS_None;
        }
    }

    /// <summary>Calls its action once, _delay seconds of the host clock from now, unless discarded first.</summary>
    public class NPMonoTaskTimerDelayAction
    {
        private bool _m_bDiscard;

        public static NPMonoTaskTimerDelayAction makeFrameTask(Action _action, float _delay)
        {
            NPMonoTaskTimerDelayAction task = new NPMonoTaskTimerDelayAction();
            ALPackage.ALMonoTaskMgr.instance.schedule(_delay, () => { if (!task._m_bDiscard) _action(); });
            return task;
        }

        public void discard() { _m_bDiscard = true; }
    }
}

namespace ALPackage
{
    public static class ALListExtension
    {
        public static T GetLast<T>(this System.Collections.Generic.List<T> _list) { return _list[_list.Count - 1]; }
    }
}

namespace FENTEDOR
{
    public static class ListExtension
    {
        public static T GetRandomItem<T>(this System.Collections.Generic.List<T> _list)
        {
            return _list.Count == 0 ? default(T) : _list[UnityEngine.Random.Range(0, _list.Count)];
        }
    }
}
