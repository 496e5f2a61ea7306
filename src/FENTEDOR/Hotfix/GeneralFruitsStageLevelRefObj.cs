/*
 * Reads a fruits_stage_level row with a name, a score and a single_base_score. The row is keyed by
 * its level rather than by a separate id, so lookups go by level.
 */
namespace FENTEDOR.Hotfix {
	public class GeneralFruitsStageLevelRefObj : BasicCSVRefdata {
		public long level;
		public string name;
		public int score;
		public int single_base_score;

		public override long _refId {
			get { return level; }
		}

		protected override void _parseFromString(string _line) {
			level = getLong("level", true);
			name = getString("name", true);
			score = getInt("score", true);
			single_base_score = getInt("single_base_score", true);
		}

		static public string assetPath { get { 						return "refdata/game_refdata.unity3d"; } }
		static public string objName { get {						return "fruits_stage_level"; } }
	}
}
