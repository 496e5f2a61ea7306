/*
 * Holds the horse taming game's single settings record from the tame_horse_game table. It covers
 * movement and size tuning for the map, camera, horse, ministers, player and lasso, counts for the
 * multi-horse game, animator trigger names and actor indexes. The constructor only forwards to
 * CSVRefGeneralCore. _parseFromString fills every field by column name, and getRandomMinisterActor
 * later picks from the minister list that this parse builds.
 */
using System.Collections.Generic;

namespace FENTEDOR.Hotfix {
    /// <summary>Single-record settings for the horse taming game: sizes, speeds, triggers and actors.</summary>
    public class TameHorseGameRefObj : CSVRefGeneralCore {

        public float map_move_speed;
        public float map_length;
        public float camera_move_smooth_time;
        /// <summary>
        /// The multi-horse game's camera position, read from one column by getVector3.
        /// </summary>
        public UnityEngine.Vector3 multi_game_camera_pos;
        public float catch_success_speed_down_rate;
        public float horse_width;
        public float horse_height;
        public float horse_area_width;
        public float horse_area_height;
        public float horse_unit_width;
        public float horse_unit_height;
        public float horse_move_speed;
        public float horse_move_acceleration;
        public float horse_move_deceleration;
        public float minister_move_speed;
        public float minister_move_acceleration;
        public float minister_move_deceleration;
        public float player_move_speed;
        public float player_move_acceleration;
        public float player_move_deceleration;
        public float player_move_range;
        public float player_move_tip_time;
        public float lasso_dir_tip_speed;
        public float lasso_dir_tip_angle;
        public float lasso_fly_height_offset;
        public float lasso_move_speed;
        public float lasso_move_acceleration;
        public float lasso_move_deceleration;
        public float multi_horse_offset_radius;
        public float multi_minister_distance;
        public float multi_minister_width;
        public float throw_lasso_animation_time;
        public int multi_horse_count;
        public int multi_minister_count;
        public string running_animator_trigger;
        public string standby_animator_trigger;
        public string horse_hard_running_trigger;
        public string throw_lasso_L_trigger;
        public string throw_lasso_M_trigger;
        public string throw_lasso_R_trigger;
        /// <summary>
        /// The lasso's actor, wrapped from its name in a GActorIndex.
        /// </summary>
        public GActorIndex lasso_actor_index;
        /// <summary>
        /// The pool that getRandomMinisterActor draws from. It is replaced by a new list on each
        /// parse, so parsing again does not append to the earlier actors.
        /// </summary>
        public List<GActorIndex> minister_actor_index_list;

        public TameHorseGameRefObj(RefdataResCore _resCore, string _assetPath, string _objName) : base(_resCore, _assetPath, _objName) {
        }

        /// <summary>
        /// Every float and vector column is read with the extra true argument. The int, string and
        /// single actor columns are read without it, and the minister list passes true again.
        /// </summary>
        protected override void _parseFromString() {
            map_move_speed = getFloat("map_move_speed", true);
            map_length = getFloat("map_length", true);
            camera_move_smooth_time = getFloat("camera_move_smooth_time", true);
            multi_game_camera_pos = getVector3("multi_game_camera_pos", true);
            catch_success_speed_down_rate = getFloat("catch_success_speed_down_rate", true);
            horse_width = getFloat("horse_width", true);
            horse_height = getFloat("horse_height", true);
            horse_area_width = getFloat("horse_area_width", true);
            horse_area_height = getFloat("horse_area_height", true);
            horse_unit_width = getFloat("horse_unit_width", true);
            horse_unit_height = getFloat("horse_unit_height", true);
            horse_move_speed = getFloat("horse_move_speed", true);
            horse_move_acceleration = getFloat("horse_move_acceleration", true);
            horse_move_deceleration = getFloat("horse_move_deceleration", true);
            minister_move_speed = getFloat("minister_move_speed", true);
            minister_move_acceleration = getFloat("minister_move_acceleration", true);
            minister_move_deceleration = getFloat("minister_move_deceleration", true);
            player_move_speed = getFloat("player_move_speed", true);
            player_move_acceleration = getFloat("player_move_acceleration", true);
            player_move_deceleration = getFloat("player_move_deceleration", true);
            player_move_range = getFloat("player_move_range", true);
            player_move_tip_time = getFloat("player_move_tip_time", true);
            lasso_dir_tip_speed = getFloat("lasso_dir_tip_speed", true);
            lasso_dir_tip_angle = getFloat("lasso_dir_tip_angle", true);
            lasso_fly_height_offset = getFloat("lasso_fly_height_offset", true);
            lasso_move_speed = getFloat("lasso_move_speed", true);
            lasso_move_acceleration = getFloat("lasso_move_acceleration", true);
            lasso_move_deceleration = getFloat("lasso_move_deceleration", true);
            multi_horse_offset_radius = getFloat("multi_horse_offset_radius", true);
            multi_minister_distance = getFloat("multi_minister_distance", true);
            multi_minister_width = getFloat("multi_minister_width", true);
            throw_lasso_animation_time = getFloat("throw_lasso_animation_time", true);
            multi_horse_count = getInt("multi_horse_count");
            multi_minister_count = getInt("multi_minister_count");
            // Trigger names are kept exactly as the table gives them. Nothing here checks that an
            // animator knows them.
            running_animator_trigger = getString("running_animator_trigger");
            standby_animator_trigger = getString("standby_animator_trigger");
            horse_hard_running_trigger = getString("horse_hard_running_trigger");
            throw_lasso_L_trigger = getString("throw_lasso_L_trigger");
            throw_lasso_M_trigger = getString("throw_lasso_M_trigger");
            throw_lasso_R_trigger = getString("throw_lasso_R_trigger");
            lasso_actor_index = new GActorIndex(getString("lasso_actor_index"));
            // The actor names are read as strings and each is wrapped in a GActorIndex.
            minister_actor_index_list = new List<GActorIndex>();
            foreach (string _actorName in getList<string>("minister_actor_index_list", true)) {
                minister_actor_index_list.Add(new GActorIndex(_actorName));
            }
        }

        /// <summary>
        /// One of the minister actors at random; null when none is configured.
        /// </summary>
        public GActorIndex getRandomMinisterActor() {
            // A null list and an empty list both give null. For an empty list, Random.Range(0, 0)
            // would still yield 0, and indexing an empty list throws.
            if (null == minister_actor_index_list || minister_actor_index_list.Count == 0) {
                return null;
            }

            // The int overload of Random.Range leaves out its upper bound. With three actors it
            // returns 0, 1 or 2, so every index is valid.
            return minister_actor_index_list[UnityEngine.Random.Range(0, minister_actor_index_list.Count)];
        }

        /// <summary>
        /// This is the same bundle path as the other tables; objName picks the tame_horse_game
        /// record within it.
        /// </summary>
        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "tame_horse_game";
            }
        }
    }
}
