/*
 * Maps one row of the mount_wood table onto fields: an id, a merge count, a prefab path and a
 * totem id. _parseFromString fills them by column name and does not read its _line argument.
 * _refId returns the id as the row key, and the static assetPath and objName name the bundle and
 * table.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>One wood, keyed by its item id: the totem it makes and how many it takes.</summary>
    public class MountWoodRefObj : BasicCSVRefdata {

        public long id;
        public int merge_count;
        public CommonAssetPathInfo prefab_name;
        public long totem_id;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {
            id = getLong("id", true);
            merge_count = getInt("merge_count", true);
            prefab_name = CommonAssetPathInfo.readFromStr(getString("prefab_name", true));
            totem_id = getLong("totem_id", true);
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "mount_wood";
            }
        }
    }
}
