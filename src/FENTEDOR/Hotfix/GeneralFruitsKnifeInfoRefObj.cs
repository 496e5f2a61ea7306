/*
 * Reads a knife_info row keyed by id. It holds a strength value and a prefab path that
 * CommonAssetPathInfo.readFromStr builds from the asset_prefab text.
 */
namespace FENTEDOR.Hotfix {
	public class GeneralFruitsKnifeInfoRefObj : BasicCSVRefdata {
		public long id;
		public int strength;
		public CommonAssetPathInfo asset_prefab;

		public override long _refId {
			get { return id; }
		}

		protected override void _parseFromString(string _line) {
			id = getLong("id", true);
			strength = getInt("strength", true);
			asset_prefab = CommonAssetPathInfo.readFromStr(getString("asset_prefab", true));
		}

		static public string assetPath { get { 						return "refdata/game_refdata.unity3d"; } }
		static public string objName { get {						return "knife_info"; } }
	}
}
