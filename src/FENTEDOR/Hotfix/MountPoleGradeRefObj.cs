/*
 * Reads one row of the mount_pole_grade table from the game refdata bundle, keyed by id through
 * _refId. The row gives a score, a grade, a name and the pole item.
 */
using Hotfix.HotfixEnum;

namespace FENTEDOR.Hotfix {
    /// <summary>One grade of a finished pole, keyed by the pole level.</summary>
    public class MountPoleGradeRefObj : BasicCSVRefdata {

        public long id;
        public long score;
        public EMountPloeGrade grade;
        public string name;
        public CommonItem pole;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {
            id = getLong("id", true);
            score = getLong("score", true);
            // EMountPloeGradeFactory.CreateEnum turns the grade column's text into an
            // EMountPloeGrade.
            grade = EMountPloeGradeFactory.CreateEnum(getString("grade", true));
            name = getString("name", true);
            // The pole column is text that CommonItem.readFromStr turns into an item.
            pole = CommonItem.readFromStr(getString("pole", true));
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "mount_pole_grade";
            }
        }
    }
}
