/*
 * Reads one row of the crystal_puzzle_map table from the game refdata bundle, keyed by id through
 * _refId. The row gives a background texture, one sprite per icon name, and the reward for opening
 * every cube.
 */
using System.Collections.Generic;


namespace FENTEDOR.Hotfix {
    /// <summary>Crystal puzzle map: background, cube icons and the reward for opening every cube.</summary>
    public class CrystalPuzzleMapRefObj : BasicCSVRefdata {

        public long id;
        public long map_reward_type_id;
        public GTextureIndex bg_image;
        public List<GSpriteIndex> icon_list;
        public CommonCostItem open_all_reward_item;

        public override long _refId {
            get { return id; }
        }

        /// <summary>
        /// icon_list is read as names, one GSpriteIndex each.
        /// </summary>
        protected override void _parseFromString(string _line) {

            id = getLong("id", true);
            map_reward_type_id = getLong("map_reward_type_id", true);
            bg_image = new GTextureIndex(getString("bg_image", true), "");
            // A fresh list is built on each parse, so parsing again does not append to old icons.
            // icon_list keeps the order in which the names stand in the column.
            icon_list = new List<GSpriteIndex>();
            foreach (string _icon in getList<string>("icon_list", true)) {
                icon_list.Add(new GSpriteIndex(_icon));
            }
            open_all_reward_item = CommonCostItem.readFromStr(getString("open_all_reward_item", true));
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "crystal_puzzle_map";
			}
		}
    }
}
