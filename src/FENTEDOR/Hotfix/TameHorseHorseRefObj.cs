/*
 * Holds one row of the tame_horse_horse table, keyed through _refId by its id: a display name, an
 * icon and an actor. _parseFromString reads each column by name and wraps the icon in a
 * GSpriteIndex and the actor in a GActorIndex.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>One horse, keyed by id.</summary>
    public class TameHorseHorseRefObj : BasicCSVRefdata {

        public long id;
        public string name;
        public GSpriteIndex icon;
        public GActorIndex actor;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {
            id = getLong("id", true);
            name = getString("name", true);
            icon = new GSpriteIndex(getString("icon", true));
            actor = new GActorIndex(getString("actor", true));
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "tame_horse_horse";
            }
        }
    }
}
