

/*
 * Holds one crystal puzzle buff row: parses id, name, description and icon sprite by column title,
 * and keys the row by id.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>Crystal puzzle buff, keyed by the number of its EPuzzleBuffType.</summary>
    public class CrystalPuzzleBuffRefObj : BasicCSVRefdata {

        public long id;
        public string name;
        public string desc;
        public GSpriteIndex icon;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {

            id = getLong("id", true);
            name = getString("name", true);
            desc = getString("desc", true);
            icon = new GSpriteIndex(getString("icon", true));
        }

		/// <summary>
		/// The static assetPath and objName locate the bundle and table these rows come from.
		/// </summary>
		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "crystal_puzzle_buff";
			}
		}
    }
}
