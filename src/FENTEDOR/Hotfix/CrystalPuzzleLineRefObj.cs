/*
 * Reads one row of the crystal_puzzle_line table from the game refdata bundle, keyed by id through
 * _refId. Each row ties a line id and a map reward type to a list of cube indexes and a reward
 * item.
 */
using System.Collections.Generic;


namespace FENTEDOR.Hotfix {
    /// <summary>Crystal puzzle line reward: the cube indexes of a line and the reward for opening them all.</summary>
    public class CrystalPuzzleLineRefObj : BasicCSVRefdata {

        public long id;
        public long line_id;
        public long map_reward_type_id;
        public List<long> cube_list;
        public CommonCostItem reward_item;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {

            id = getLong("id", true);
            line_id = getLong("line_id", true);
            map_reward_type_id = getLong("map_reward_type_id", true);
            // getList<long> turns the single cube_list column into the line's cube indexes.
            cube_list = getList<long>("cube_list", true);
            reward_item = CommonCostItem.readFromStr(getString("reward_item", true));
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "crystal_puzzle_line";
			}
		}
    }
}
