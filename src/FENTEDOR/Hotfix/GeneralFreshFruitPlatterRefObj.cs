/*
 * Reads one row of the fresh_fruit_platter table into fields keyed by id, using the base typed
 * getters. HotfixRefdataCoreMgr holds these rows in generalFreshFruitPlatterCore.
 */
using System.Collections.Generic;

namespace FENTEDOR.Hotfix {
	public class GeneralFreshFruitPlatterRefObj : BasicCSVRefdata {
		public long id;
		public string name;
		public long reward_id;
		public GTextureIndex tex_icon;
		public int sort_v;
		public string make_desc;
		public List<string> make_desc_args;
		public int daily_make_limit;

		public override long _refId {
			get { return id; }
		}

		protected override void _parseFromString(string _line) {
			id = getLong("id", true);
			name = getString("name", true);
			reward_id = getLong("reward_id", true);
			// The icon column is a texture name, wrapped in a GTextureIndex with an empty second
			// argument.
			tex_icon = new GTextureIndex(getString("tex_icon", true), "");
			sort_v = getInt("sort_v", true);
			make_desc = getString("make_desc", true);
			// make_desc_args comes back as a string list from the base getList helper rather than
			// being split here.
			make_desc_args = getList<string>("make_desc_args", true);
			daily_make_limit = getInt("daily_make_limit", true);
		}

		static public string assetPath { get { 						return "refdata/game_refdata.unity3d"; } }
		static public string objName { get {						return "fresh_fruit_platter"; } }
	}
}
