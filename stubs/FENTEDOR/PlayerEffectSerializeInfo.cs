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

        /// <summary>One effect of a list cell, as a table patch reads it.</summary>
        public void ParseFromString(string _str)
        {
            effectStr = _str.Trim();
        }

        /// <summary>Host side: every effect dealt, in order.</summary>
        public static readonly List<string> dealt = new List<string>();

        /// <summary>
        /// Deals each effect: one that names a hotfix effect type (a part of "...:TYPE:info" with a
        /// class FENTEDOR.Hotfix.HotfixPlayerEffect_TYPE) is handed to that class's dealEffect(info), as
        /// the client does; the client's own effects are only recorded.
        /// </summary>
        public static void dealEffect(List<PlayerEffectSerializeInfo> _effectList, object _param)
        {
            if (null == _effectList)
                return;
            foreach (PlayerEffectSerializeInfo effect in _effectList)
            {
                dealt.Add(effect.effectStr);
                string[] parts = effect.effectStr.Split(':');
                for (int i = 0; i < parts.Length; i++)
                {
                    System.Reflection.MethodInfo deal = null;
                    foreach (System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
                    {
                        deal = assembly.GetType("FENTEDOR.Hotfix.HotfixPlayerEffect_" + parts[i].Trim())?.GetMethod("dealEffect", new[] { typeof(string) });
                        if (null != deal)
                            break;
                    }
                    if (null != deal)
                    {
                        deal.Invoke(null, new object[] { string.Join(":", parts, i + 1, parts.Length - i - 1) });
                        break;
                    }
                }
            }
        }
    }
}
