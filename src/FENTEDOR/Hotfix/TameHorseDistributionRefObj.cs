namespace FENTEDOR.Hotfix {
    /// <summary>One row of the "tame_horse_distribution" table, keyed by id; no column of it is read.</summary>
    public class TameHorseDistributionRefObj : BasicCSVRefdata {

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
                return "tame_horse_distribution";
            }
        }
    }
}
