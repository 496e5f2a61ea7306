/*
 * Holds the archery mode's other single-record settings: the skill energy and arrow limits,
 * spils_cost, and the arrow item. Like ArcheryGameRefObj it is a CSVRefGeneralCore.
 * CommonItem.readFromStr turns arrow_common_item from its column text into a CommonItem.
 */
using Hotfix;

namespace FENTEDOR.Hotfix {
    public class ArcheryOtherRefObj : CSVRefGeneralCore {

        public int skill_energy_limit;
        public int skill_arrow_limit;
        public int spils_cost;
        public CommonItem arrow_common_item;
        
        public ArcheryOtherRefObj(RefdataResCore _resCore, string _assetPath, string _objName) : base(_resCore, _assetPath, _objName) {
        }

        protected override void _parseFromString() {
            skill_energy_limit = getInt("skill_energy_limit");
            skill_arrow_limit = getInt("skill_arrow_limit");
            spils_cost = getInt("spils_cost");
            arrow_common_item = CommonItem.readFromStr(getString("arrow_common_item"));
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "archery_other";
			}
		}
    }
}
