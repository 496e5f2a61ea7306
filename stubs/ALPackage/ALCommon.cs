// Stand-in for the client's ALPackage.ALCommon: number parsing as the tables write numbers.
using System.Globalization;

namespace ALPackage
{
    public static class ALCommon
    {
        public static float ParseFloat(string _str) { return float.Parse(_str.Trim(), CultureInfo.InvariantCulture); }
        /// <summary>The server time in milliseconds.</summary>
        public static long getNowTimeMill() { return (long)(FENTEDOR.TimeUtil.now - System.DateTime.UnixEpoch).TotalMilliseconds; }

        public static float Remap(this float _value, float _from1, float _to1, float _from2, float _to2)
        {
            return (_value - _from1) / (_to1 - _from1) * (_to2 - _from2) + _from2;
        }

        /// <summary>Destroys a skin's object (the client returns it to its pool).</summary>
        public static void releaseGameObj(UnityEngine.Component _obj) { if (null != _obj) UnityEngine.Object.Destroy(_obj.gameObject); }

        public static int ParseInt(string _str) { return int.Parse(_str.Trim(), CultureInfo.InvariantCulture); }
    }
}
