/*
 * Holds one row of the archery_enemy_hit table, linking an enemy id and a body part id to the
 * injury and score values of a hit. _parseFromString reads each column by name into the fields,
 * and _refId returns id as the row's key.
 */
using Hotfix;


namespace FENTEDOR.Hotfix {
    /// <summary>击中效果参数表</summary>
    public class ArcheryEnemyHitRefObj : BasicCSVRefdata {

        public long id;
        public long enemy_id;
        public long body_part_id;
        public int injury;
        public int score;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {

            id = getLong("id", true);
            enemy_id = getLong("enemy_id", true);
            body_part_id = getLong("body_part_id", true);
            injury = getInt("injury", true);
            score = getInt("score", true);
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "archery_enemy_hit";
			}
		}
    }
}
