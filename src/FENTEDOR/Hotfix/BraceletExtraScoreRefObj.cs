/*
 * Maps one row of the bracelet_extra_score table to a jewel count and its extra score. The row is
 * keyed by the jewel count itself, so lookups go by count rather than by a separate id.
 */
namespace FENTEDOR.Hotfix {
	public class BraceletExtraScoreRefObj : BasicCSVRefdata {
		public int jewel_count; // 0
		public int extra_score; // 0

		public override long _refId {
			get { return jewel_count; }
		}

		protected override void _parseFromString(string _line) {
			 jewel_count = getInt("jewel_count", true);
			 extra_score = getInt("extra_score", true);
		}

		static public string assetPath { get {		return "refdata/game_refdata.unity3d";}}
		static public string objName { get {		return "bracelet_extra_score";}}
		/// <summary>
		/// For jewel_count 3 and extra_score 50 this gives "jewel_count: 3, extra_score: 50,
		/// _refId: 3", because the key repeats jewel_count.
		/// </summary>
		public override string ToString() {
			return string.Format("{0}: {1}, {2}: {3}, {4}: {5}",
				"jewel_count", jewel_count, 
				"extra_score", extra_score, 
				"_refId", _refId);
		}
	}
}
