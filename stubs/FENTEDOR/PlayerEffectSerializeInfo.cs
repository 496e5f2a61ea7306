// Stand-in for the client's FENTEDOR.PlayerEffectSerializeInfo: a player effect written in a table
// cell; a list of them is separated by ';'.
using System.Collections.Generic;

namespace FENTEDOR
{
    public class PlayerEffectSerializeInfo
    {
        public string effectStr;

        public static List<PlayerEffectSerializeInfo> readEffectList(string _str)
        {
            List<PlayerEffectSerializeInfo> list = new List<PlayerEffectSerializeInfo>();
            foreach (string piece in (_str ?? "").Split(';'))
            {
                if (piece.Trim().Length > 0)
                    list.Add(new PlayerEffectSerializeInfo { effectStr = piece.Trim() });
            }
            return list;
        }
    }
}
