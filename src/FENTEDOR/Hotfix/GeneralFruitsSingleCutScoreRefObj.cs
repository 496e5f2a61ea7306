/*
 * Holds one single_cut_score row: the id that keys it and its score. It is read from the same
 * bundle path as the other fruit tables.
 */
namespace FENTEDOR.Hotfix {
	public class GeneralFruitsSingleCutScoreRefObj : BasicCSVRefdata {
		public long id;
		public int score;

		public override long _refId {
			get { return id; }
		}

		protected override void _parseFromString(string _line) {
			id = getLong("id", true);
			score = getInt("score", true);
		}

		static public string assetPath { get { 						return "refdata/game_refdata.unity3d"; } }
		static public string objName { get {						return "single_cut_score"; } }
	}
}
