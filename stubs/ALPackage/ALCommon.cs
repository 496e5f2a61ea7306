// Stand-in for the client's ALPackage.ALCommon: number parsing as the tables write numbers.
using System.Globalization;

namespace ALPackage
{
    public static class ALCommon
    {
        public static float ParseFloat(string _str) { return float.Parse(_str.Trim(), CultureInfo.InvariantCulture); }
        public static int ParseInt(string _str) { return int.Parse(_str.Trim(), CultureInfo.InvariantCulture); }
    }
}
