/*
 * Holds one row of the tame_horse_lasso table. The id is the only column read, and _refId returns
 * it as the row key. The static assetPath and objName locate the table.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>One lasso, keyed by its item id.</summary>
    public class TameHorseLassoRefObj : BasicCSVRefdata {

        public long id;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {
            id = getLong("id", true);
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "tame_horse_lasso";
            }
        }
    }
}
