/*
 * Reads one row of the mount_totem table from the game refdata bundle, keyed by id through _refId.
 * The row gives the totem's score and an sfx id, both as longs.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>One totem, keyed by its item id.</summary>
    public class MountTotemRefObj : BasicCSVRefdata {

        public long id;
        public long score;
        public long sfx_id;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {
            id = getLong("id", true);
            score = getLong("score", true);
            sfx_id = getLong("sfx_id", true);
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "mount_totem";
            }
        }
    }
}
