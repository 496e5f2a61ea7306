/*
 * Reads one row of the jewel_score_grade table from the game refdata bundle, keyed by id through
 * _refId. The row gives a score, the grade, title, title description and comment texts taken as
 * they stand, and the bracelet item.
 */
namespace FENTEDOR.Hotfix {
    /// <summary>One bracelet score grade, keyed by id.</summary>
    public class JewelScoreGradeRefObj : BasicCSVRefdata {

        public long id;
        public long score;
        public string grade;
        public string title;
        public string title_desc;
        public string comment;
        public CommonItem bracelet;

        public override long _refId {
            get { return id; }
        }

        protected override void _parseFromString(string _line) {
            id = getLong("id", true);
            score = getLong("score", true);
            grade = getString("grade", true);
            title = getString("title", true);
            title_desc = getString("title_desc", true);
            comment = getString("comment", true);
            // The bracelet column is text that CommonItem.readFromStr turns into an item.
            bracelet = CommonItem.readFromStr(getString("bracelet", true));
        }

        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "jewel_score_grade";
            }
        }
    }
}
