namespace FENTEDOR.Hotfix {
    /// <summary>One row of the "mount_align_bonus" table, keyed by id; no column of it is read.</summary>
    public class MountAlignBonusRefObj : BasicCSVRefdata {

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
                return "mount_align_bonus";
            }
        }
    }
}
