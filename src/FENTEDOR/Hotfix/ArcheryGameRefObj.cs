/*
 * Holds the archery game's global settings as one CSVRefGeneralCore record rather than rows keyed
 * by id. It covers map length, arrow flight and deviation, animator trigger names, the aim area
 * and angle ranges, hit feedback timings, sound ids and icons. The constructor passes the resource
 * core, asset path and table name to the base, and _parseFromString fills every field from its
 * named column.
 */
using System.Collections.Generic;
using Hotfix;

namespace FENTEDOR.Hotfix {
    public class ArcheryGameRefObj : CSVRefGeneralCore {

        /// <summary>
        /// Float settings such as map_length, arrow_fly_duration and skill_arrow_speed are read
        /// with getFloat. The int fields ending in _ms are read with getInt.
        /// </summary>
        public float map_length;
        public float arrow_ballistic_deviation;
        public string walk_animator_trigger;
        public string idle_animator_trigger;
        public string death_animator_trigger;
        public GActorIndex normal_arrow_actor_index;
        public GActorIndex special_arrow_actor_index;
        public float arrow_fly_duration;
        public int team_skill_cd_ms;
        public int arrow_life_time_after_hit_ms;
        public int sight_min_time_ms;
        public int target_num_max;
        public float skill_arrow_speed;
        /// <summary>
        /// The aim area is read by getRect and the three Vector2 fields by getVector2, so their
        /// column text must be in the format those base helpers accept.
        /// </summary>
        public UnityEngine.Rect screen_aim_area;
        public UnityEngine.Vector2 aim_x_degree_range;
        public UnityEngine.Vector2 aim_y_degree_range;
        public UnityEngine.Vector2 aim_screen_pos_offset;
        public int hit_feature_duration_ms;
        public int hit_feature_delay_show_ms;
        public int hit_perfect_tip_show_ms;
        public long sfx_id_spoils_get;
        public long sfx_id_skill_get;
        public List<long> hit_shield_sfx_list;
        public GSpriteIndex spoils_icon;
        public GSpriteIndex skill_icon;
        
        public ArcheryGameRefObj(RefdataResCore _resCore, string _assetPath, string _objName) : base(_resCore, _assetPath, _objName) {
        }

        protected override void _parseFromString() {
            map_length = getFloat("map_length", true);
            arrow_ballistic_deviation = getFloat("arrow_ballistic_deviation", true);
            walk_animator_trigger = getString("walk_animator_trigger");
            idle_animator_trigger = getString("idle_animator_trigger");
            death_animator_trigger = getString("death_animator_trigger");
            // Actor and sprite indexes are built from their raw column strings once, at parse
            // time.
            normal_arrow_actor_index = new GActorIndex(getString("normal_arrow_actor_index"));
            special_arrow_actor_index = new GActorIndex(getString("special_arrow_actor_index"));
            arrow_fly_duration = getFloat("arrow_fly_duration", true);
            team_skill_cd_ms = getInt("team_skill_cd_ms");
            arrow_life_time_after_hit_ms = getInt("arrow_life_time_after_hit_ms");
            sight_min_time_ms = getInt("sight_min_time_ms");
            target_num_max = getInt("target_num_max");
            skill_arrow_speed = getFloat("skill_arrow_speed", true);
            screen_aim_area = getRect("screen_aim_area", true);
            aim_x_degree_range = getVector2("aim_x_degree_range", true);
            aim_y_degree_range = getVector2("aim_y_degree_range", true);
            aim_screen_pos_offset = getVector2("aim_screen_pos_offset", true);
            hit_feature_duration_ms = getInt("hit_feature_duration_ms");
            hit_feature_delay_show_ms = getInt("hit_feature_delay_show_ms");
            hit_perfect_tip_show_ms = getInt("hit_perfect_tip_show_ms");
            sfx_id_spoils_get = getLong("sfx_id_spoils_get", true);
            sfx_id_skill_get = getLong("sfx_id_skill_get", true);
            // The list field is filled by getList<long> from a single column.
            hit_shield_sfx_list = getList<long>("hit_shield_sfx_list", true);
            spoils_icon = new GSpriteIndex(getString("spoils_icon"));
            skill_icon = new GSpriteIndex(getString("skill_icon"));
        }

		public static string assetPath {
			get {
				return "refdata/game_refdata.unity3d";
			}
		}

		public static string objName {
			get {
				return "archery_game";
			}
		}
    }
}
