/*
 * Holds the crystal puzzle's single settings record from the crystal_puzzle_other object of the
 * game refdata bundle. Unlike the per-row tables, it derives from CSVRefGeneralCore and takes the
 * resource core, asset path and object name in its constructor. Its _parseFromString takes no line
 * and reads each named setting into a field.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>Crystal puzzle general settings.</summary>
    public class CrystalPuzzleOtherRefObj : CSVRefGeneralCore {

        public int batch_crack;
        public long box_reward_id;
        public int help_count_limit;
        public int help_del_cd;
        public int left_end_tip_time;
        public int luck_count;
        public int select_count;
        public CommonItem potion_item;
        public long potion_sell_id;
        
        public CrystalPuzzleOtherRefObj(RefdataResCore _resCore, string _assetPath, string _objName) : base(_resCore, _assetPath, _objName) {
        }

        protected override void _parseFromString() {
            batch_crack = getInt("batch_crack");
            box_reward_id = getLong("box_reward_id", true);
            help_count_limit = getInt("help_count_limit");
            help_del_cd = getInt("help_del_cd");
            left_end_tip_time = getInt("left_end_tip_time");
            luck_count = getInt("luck_count");
            select_count = getInt("select_count");
            // potion_item is text that CommonItem.readFromStr turns into an item.
            potion_item = CommonItem.readFromStr(getString("potion_item"));
            potion_sell_id = getLong("potion_sell_id", true);
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "crystal_puzzle_other";
			}
		}
    }
}
