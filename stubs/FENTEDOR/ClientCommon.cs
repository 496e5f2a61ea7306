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

        public static long getTimeStampMill() { return (long)(now - DateTime.UnixEpoch).TotalMilliseconds; }

        public static string getStringYMD(int _year, int _month, int _day) { return string.Format("{0:D4}-{1:D2}-{2:D2}", _year, _month, _day); }

        public static long dateTime2Seconds(DateTime _time) { return (long)(_time - DateTime.UnixEpoch).TotalSeconds; }

        public static DateTime FromUTCMilliseconds(long _ms) { return DateTime.UnixEpoch.AddMilliseconds(_ms); }

        public static DateTime FromUTCSeconds(long _sec) { return DateTime.UnixEpoch.AddSeconds(_sec); }

        /// <summary>The server's UTC offset in hours (the stand-in server runs on UTC).</summary>
        public static int getServerTimeZone() { return 0; }

        public static string DateTime2StringHMS(DateTime _time) { return _time.ToString("HH:mm:ss"); }

        public static string SecondsToTime_hms(double _sec) { TimeSpan span = TimeSpan.FromSeconds(Math.Max(0, _sec)); return string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds); }

        /// <summary>The largest unit only: days, hours, minutes or seconds.</summary>
        public static string SecondsToTime_One(double _sec)
        {
            TimeSpan span = TimeSpan.FromSeconds(Math.Max(0, _sec));
            if (span.TotalDays >= 1) return (int)span.TotalDays + "d";
            if (span.TotalHours >= 1) return (int)span.TotalHours + "h";
            if (span.TotalMinutes >= 1) return (int)span.TotalMinutes + "m";
            return (int)span.TotalSeconds + "s";
        }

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
        public static new readonly ALMonoMain instance = new MGMainCameraMono();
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
