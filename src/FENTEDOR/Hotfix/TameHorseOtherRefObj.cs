/*
 * Holds the horse taming activity's single settings record from tame_horse_other: a batch catch
 * count, plus the speed and map length of the entrance scene. The constructor forwards to
 * CSVRefGeneralCore, and _parseFromString fills the three fields by column name.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>Single-record settings for the horse taming activity.</summary>
    public class TameHorseOtherRefObj : CSVRefGeneralCore {

        public int batch_catch_horse_count;
        public float entrance_td_scene_move_speed;
        public float entrance_td_scene_map_length;

        public TameHorseOtherRefObj(RefdataResCore _resCore, string _assetPath, string _objName) : base(_resCore, _assetPath, _objName) {
        }

        protected override void _parseFromString() {
            // The int column is read without the true argument that the two float columns pass.
            batch_catch_horse_count = getInt("batch_catch_horse_count");
            entrance_td_scene_move_speed = getFloat("entrance_td_scene_move_speed", true);
            entrance_td_scene_map_length = getFloat("entrance_td_scene_map_length", true);
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "tame_horse_other";
            }
        }
    }
}
