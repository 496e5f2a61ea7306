/*
 * Holds the mountain activity's single settings record from the mount_other object of the game
 * refdata bundle. As a CSVRefGeneralCore, it gets the resource core, asset path and object name
 * through its constructor. Its parameterless _parseFromString reads each named setting into a
 * field.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>Single-record settings for the mountain activity.</summary>
    public class MountOtherRefObj : CSVRefGeneralCore {

        /// <summary>
        /// The anchor, cube size, radius and target width settings are floats. The pole and totem
        /// counts, the length limit and the faith amount below are ints.
        /// </summary>
        public float anchor_x;
        public float anchor_y;
        public float cube_width;
        public float cube_height;
        public float game_radius;
        public float init_target_width;
        public int pole_length_limit;
        public int pole_use_count;
        public int totem_use_count;
        public int give_gift_need_faith;
        public long faith_reward_id;

        public MountOtherRefObj(RefdataResCore _resCore, string _assetPath, string _objName) : base(_resCore, _assetPath, _objName) {
        }

        protected override void _parseFromString() {
            anchor_x = getFloat("anchor_x", true);
            anchor_y = getFloat("anchor_y", true);
            cube_width = getFloat("cube_width", true);
            cube_height = getFloat("cube_height", true);
            game_radius = getFloat("game_radius", true);
            init_target_width = getFloat("init_target_width", true);
            // These int settings are read with the one-argument getInt, unlike the float and id
            // fields around them, which pass true.
            pole_length_limit = getInt("pole_length_limit");
            pole_use_count = getInt("pole_use_count");
            totem_use_count = getInt("totem_use_count");
            give_gift_need_faith = getInt("give_gift_need_faith");
            faith_reward_id = getLong("faith_reward_id", true);
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "mount_other";
            }
        }
    }
}
