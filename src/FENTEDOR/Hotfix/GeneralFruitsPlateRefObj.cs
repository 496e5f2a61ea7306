/*
 * Reads a fruits_plate row keyed by id, with a fruit count and a prefab path parsed by
 * CommonAssetPathInfo. Level is stored apart from the key, so several rows may share one level.
 */
namespace FENTEDOR.Hotfix {
	public class GeneralFruitsPlateRefObj : BasicCSVRefdata {
		public long id;
		public long level;
		public int fruit_num;
		public CommonAssetPathInfo asset_prefab;

		public override long _refId {
			get { return id; }
		}

		protected override void _parseFromString(string _line) {
			id = getLong("id", true);
			level = getLong("level", true);
			fruit_num = getInt("fruit_num", true);
			asset_prefab = CommonAssetPathInfo.readFromStr(getString("asset_prefab", true));
		}

		static public string assetPath { get { 						return "refdata/game_refdata.unity3d"; } }
		static public string objName { get {						return "fruits_plate"; } }
	}
}
