/*
 * Holds one crystal puzzle cube row, keyed by id: its index, map reward type, special marker and
 * special number limit, read by column title. The static properties give the bundle and table
 * name.
 */
using Hotfix.HotfixEnum;


namespace FENTEDOR.Hotfix {
    /// <summary>Crystal puzzle cube: a map's cell at an index, with its special marker (spec_type).</summary>
    public class CrystalPuzzleCubeMapRefObj : BasicCSVRefdata {

        public long id;
        public long index;
        public long map_reward_type_id;
        public EPuzzleBuffType spec_type;
        public int special_num_limit;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {

            id = getLong("id", true);
            index = getLong("index", true);
            map_reward_type_id = getLong("map_reward_type_id", true);
            // The marker is read as text and turned into the same EPuzzleBuffType that keys the
            // buff rows.
            spec_type = EPuzzleBuffTypeFactory.CreateEnum(getString("spec_type", true));
            special_num_limit = getInt("special_num_limit", true);
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "crystal_puzzle_cube_map";
			}
		}
    }
}
