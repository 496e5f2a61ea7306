/*
 * Maps a jewel count to its circle time. The row is keyed by the count itself, so each count
 * identifies one row.
 */
namespace FENTEDOR.Hotfix {
	public class JewelCircleTimeRefObj : BasicCSVRefdata {
		public long count; // 绕绳子的宝石数量 0
		public long circle_time; // 时间s 0

		public override long _refId {
			get { return count; }
		}

		protected override void _parseFromString(string _line) {
			 count = getLong("count", true);
			 circle_time = getLong("circle_time", true);
		}

		static public string assetPath { get {		return "refdata/game_refdata.unity3d";}}
		static public string objName { get {		return "jewel_circle_time";}}
		/// <summary>
		/// For count 4 and circle_time 6 the text is "count: 4, circle_time: 6, _refId: 4", since
		/// the key repeats count.
		/// </summary>
		public override string ToString() {
			return string.Format("{0}: {1}, {2}: {3}, {4}: {5}",
				"count", count, "circle_time", circle_time, "_refId", _refId);
		}
	}
}
