/*
 * Holds one row of the archery_enemy_instance table: an enemy id with hit points, spoils and
 * energy gains, a kill score and a bonus value. Rows are parsed column by column and keyed by id
 * through _refId. assetPath and objName give the bundle and table they load from.
 */
using Hotfix;


namespace FENTEDOR.Hotfix {
    /// <summary>敌人刷新表</summary>
    public class ArcheryEnemyInstanceRefObj : BasicCSVRefdata {

        public long id;
        public long enemy_id;
        public int hp;
        public int add_spoils_value;
        public int add_energy_value;
        public int kill_score;
        public long bonus;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {

            id = getLong("id", true);
            enemy_id = getLong("enemy_id", true);
            hp = getInt("hp", true);
            add_spoils_value = getInt("add_spoils_value", true);
            add_energy_value = getInt("add_energy_value", true);
            kill_score = getInt("kill_score", true);
            bonus = getLong("bonus", true);
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "archery_enemy_instance";
			}
		}
    }
}
