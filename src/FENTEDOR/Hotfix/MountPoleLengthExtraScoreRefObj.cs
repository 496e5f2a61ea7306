/*
 * Reads one row of the mount_pole_length_extra_score table from the game refdata bundle, keyed by
 * id through _refId. The row gives a pole length with the angle and game cycle time that go with
 * it, all as ints.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>Swing angle and period from a pole length upward.</summary>
    public class MountPoleLengthExtraScoreRefObj : BasicCSVRefdata {

        public long id;
        public int pole_length;
        public int angle;
        public int game_cycle_time;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {
            id = getLong("id", true);
            pole_length = getInt("pole_length", true);
            angle = getInt("angle", true);
            game_cycle_time = getInt("game_cycle_time", true);
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "mount_pole_length_extra_score";
            }
        }
    }
}
