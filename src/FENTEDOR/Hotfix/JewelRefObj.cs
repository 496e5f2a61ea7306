/*
 * Reads one row of the jewel table from the game refdata bundle, keyed by id through _refId. The
 * row gives a base score, a merge count, the id of the necklace it belongs to, and a prefab path.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>One jewel, keyed by its item id: the necklace it makes and how many it takes.</summary>
    public class JewelRefObj : BasicCSVRefdata {

        public long id;
        public long base_score;
        public int merge_count;
        public long necklace_id;
        public CommonAssetPathInfo prefab_name;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {
            id = getLong("id", true);
            base_score = getLong("base_score", true);
            merge_count = getInt("merge_count", true);
            necklace_id = getLong("necklace_id", true);
            // The prefab column is text that CommonAssetPathInfo.readFromStr turns into an asset
            // path.
            prefab_name = CommonAssetPathInfo.readFromStr(getString("prefab_name", true));
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "jewel";
            }
        }
    }
}
