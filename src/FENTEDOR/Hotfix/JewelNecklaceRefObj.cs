/*
 * Reads one row of the jewel_necklace table from the game refdata bundle. It takes the id, which
 * _refId returns as the key, and the score, both as longs.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>One necklace, keyed by its item id.</summary>
    public class JewelNecklaceRefObj : BasicCSVRefdata {

        public long id;
        public long score;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {
            id = getLong("id", true);
            score = getLong("score", true);
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "jewel_necklace";
            }
        }
    }
}
