/*
 * Holds one row of the archery_enemy table: an actor index, life time, bonus, death time, display
 * name and skill-select fix time, keyed by id.
 */
using Hotfix;


namespace FENTEDOR.Hotfix {
    /// <summary>敌人@刷怪波次（敌人数据）</summary>
    public class ArcheryEnemyRefObj : BasicCSVRefdata {

        public long id;
        public GActorIndex enemy_actor_index;
        public int enemy_life_time;
        public long bonus;
        public int death_time;
        public string name;
        public int skill_select_fix_time;
        
        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {

            id = getLong("id", true);
            // A new GActorIndex is built from the column's text for each parsed row.
            enemy_actor_index = new GActorIndex(getString("enemy_actor_index", true));
            enemy_life_time = getInt("enemy_life_time", true);
            bonus = getLong("bonus", true);
            death_time = getInt("death_time", true);
            name = getString("name", true);
            skill_select_fix_time = getInt("skill_select_fix_time", true);
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "archery_enemy";
			}
		}
    }
}
