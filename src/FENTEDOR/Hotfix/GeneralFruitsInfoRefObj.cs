/*
 * Reads a fruits_info row keyed by id, holding sfx_id, an icon sprite and a CommonItem built from
 * text.
 */
namespace FENTEDOR.Hotfix {
	public class GeneralFruitsInfoRefObj : BasicCSVRefdata {
		public long id;
		public long sfx_id;
		public GSpriteIndex spt_icon;
		public CommonItem common_item;

		public override long _refId {
			get { return id; }
		}

		protected override void _parseFromString(string _line) {
			id = getLong("id", true);
			sfx_id = getLong("sfx_id", true);
			spt_icon = new GSpriteIndex(getString("spt_icon", true), "");
			// The common_item column stays a raw string until CommonItem.readFromStr turns it into
			// an object.
			common_item = CommonItem.readFromStr(getString("common_item", true));
		}

		static public string assetPath { get { 						return "refdata/game_refdata.unity3d"; } }
		static public string objName { get {						return "fruits_info"; } }
	}
}
