/*
 * Holds one row of the archery_skill table: name, description with its argument list, icon, arrow
 * cost, skill arguments and sound id, keyed by id.
 */
using System.Collections.Generic;
using Hotfix;


namespace FENTEDOR.Hotfix {
    /// <summary>技能表</summary>
    public class ArcherySkillRefObj : BasicCSVRefdata {

        public long id;
        public string name;
        public string desc;
        public List<string> desc_args;
        public GSpriteIndex icon;
        public int cost_arrow;
        public List<int> skill_args;
        public long sfx_id;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {

            id = getLong("id", true);
            name = getString("name", true);
            desc = getString("desc", true);
            desc_args = getList<string>("desc_args", true);
            // The icon is built with a second argument, "icon". The spoils and skill icons in
            // ArcheryGameRefObj pass only the name.
            icon = new GSpriteIndex(getString("icon", true), "icon");
            cost_arrow = getInt("cost_arrow", true);
            // skill_args is parsed as a list of ints from a single column.
            skill_args = getList<int>("skill_args", true);
            sfx_id = getLong("sfx_id", true);
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "archery_skill";
			}
		}
    }
}
