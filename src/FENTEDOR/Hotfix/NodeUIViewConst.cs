using System.Collections.Generic;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// The hotfix's own tab queue nodes, which the client asks for through
    /// HotfixMain.getHotfixNodeTypeDict: each node name that a window queues and returns from
    /// nodeUIView, to the object name of that window.
    /// </summary>
    public static class NodeUIViewConst
    {
        public static readonly Dictionary<string, string> nodeUIViewConstDict = new Dictionary<string, string>
        {
            { "TAME_HORSE_SINGLE", "win_tame_horse" },
            { "TAME_HORSE_MULTI", "win_tame_horse" },
            { "MOUNTAIN_HAND", "win_mountain_select" },
            { "MOUNTAIN_AKEY", "win_mountain_select" },
            { "INTIMACY_MAKE_BRACELET", "win_intimacy_game" },
            { "INTIMACY_MAKE_NECKLACE", "win_intimacy_game" },
        };
    }
}
