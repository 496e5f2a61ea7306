/*
 * Holds the puzzle activity's single settings record from the puzzle_other table. It derives from
 * CSVRefGeneralCore rather than a per-row base. The constructor passes the resource core, asset
 * path and object name straight to the base, and the parameterless _parseFromString fills every
 * field by column name.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>Puzzle general settings.</summary>
    public class PuzzleOtherRefObj : CSVRefGeneralCore {

        public int batch_crack;
        public long box_reward_id;
        public int help_count_limit;
        public int help_del_cd;
        public int left_end_tip_time;
        public int luck_count;
        public int select_count;
        public CommonItem potion_item;
        public int vip_exp;
        public GSpriteIndex open_all_show_icon;
        
        public PuzzleOtherRefObj(RefdataResCore _resCore, string _assetPath, string _objName) : base(_resCore, _assetPath, _objName) {
        }

        protected override void _parseFromString() {
            batch_crack = getInt("batch_crack");
            // box_reward_id is the only column in this record read with the extra true argument.
            box_reward_id = getLong("box_reward_id", true);
            help_count_limit = getInt("help_count_limit");
            help_del_cd = getInt("help_del_cd");
            left_end_tip_time = getInt("left_end_tip_time");
            luck_count = getInt("luck_count");
            select_count = getInt("select_count");
            potion_item = CommonItem.readFromStr(getString("potion_item"));
            vip_exp = getInt("vip_exp");
            open_all_show_icon = new GSpriteIndex(getString("open_all_show_icon"));
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "puzzle_other";
			}
		}
    }
}
