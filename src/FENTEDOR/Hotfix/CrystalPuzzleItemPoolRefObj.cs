

/*
 * Reads one row of the crystal_puzzle_pool table from the game refdata bundle. _parseFromString
 * fills id, item and weight from named columns, and _refId returns id as the row's key.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>Crystal puzzle item pool: an item a crack can give, and its weight.</summary>
    public class CrystalPuzzleItemPoolRefObj : BasicCSVRefdata {

        public long id;
        public CommonCostItem item;
        public int weight;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {

            id = getLong("id", true);
            // The item column is text that CommonCostItem.readFromStr turns into a cost item.
            item = CommonCostItem.readFromStr(getString("item", true));
            weight = getInt("weight", true);
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "crystal_puzzle_pool";
			}
		}
    }
}
