/*
 * Turns one general_task row into a task definition keyed by id. Columns that hold structured text
 * (go_to and item_list) go to the PlayerEffectSerializeInfo and CommonCostItem parsers, and the
 * rest come from the base typed getters.
 */
using System.Collections.Generic;

namespace FENTEDOR.Hotfix {
	public class GeneralTaskRefObj : BasicCSVRefdata {
		public long id;
		public string task_desc;
		public int target_num;
		public List<PlayerEffectSerializeInfo> go_to;
		public GSpriteIndex icon;
		public int activity_score;
		public List<CommonCostItem> item_list;
		public int limit_num;
		public bool is_shielded;
		public int sort_v;

		public override long _refId {
			get { return id; }
		}

		protected override void _parseFromString(string _line) {
			id = getLong("id", true);
			task_desc = getString("task_desc", true);
			target_num = getInt("target_num", true);
			go_to = PlayerEffectSerializeInfo.readEffectList(getString("go_to", true));
			// Unlike the fruit tables, this sprite index gets "icon" as its second argument
			// instead of an empty string.
			icon = new GSpriteIndex(getString("icon", true), "icon");
			activity_score = getInt("activity_score", true);
			item_list = CommonCostItem.readList(getString("item_list", true));
			limit_num = getInt("limit_num", true);
			is_shielded = getBool("is_shielded", true);
			sort_v = getInt("sort_v", true);
		}

		static public string assetPath { get { 						return "refdata/game_refdata.unity3d"; } }
		static public string objName { get {						return "general_task"; } }
	}
}
