/*
 * Wraps a server Mount_Pole with its id and score and derives grade, name and icon from the pole
 * grade config. sortPole orders poles by ascending score.
 */
using ALPackage;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;

namespace FENTEDOR.Hotfix
{
    public class PoleInfo
    {
        private long _m_lId;
        private GSpriteIndex _m_spriteIndex;
        private string _m_name;
        private EMountPloeGrade _m_grade;
        private long _m_score;
        public long Id
        {
            get
            {
                return _m_lId;
            }
        }

        public GSpriteIndex SpriteIndex
        {
            get
            {
                return _m_spriteIndex;
            }
        }

        public string Name
        {
            get
            {
                return _m_name;
            }
        }

        public EMountPloeGrade Grade
        {
            set
            {
                _m_grade = value;
            }

            get
            {
                return _m_grade;
            }
        }

        public long Score
        {
            get
            {
                return _m_score;
            }
        }

        public PoleInfo(Mount_Pole _data)
        {
            _m_lId = _data.getId();
            _m_score = _data.getScore();

            var list = HotfixRefdataCoreMgr.instance.mountPoleGradeCore.refList;
            // Walks from the end and stops at the first entry whose score the pole reaches; with
            // thresholds 0, 100, 300 and a score of 150 it skips 300 and takes 100. Null entries
            // are skipped, and a score below every threshold leaves grade, name and sprite at
            // their defaults.
            for(int i = list.Count -1; i>=0; --i)
            {
                if(null != list[i])
                {
                    if(_m_score >= list[i].score)
                    {
                        _m_grade = list[i].grade;
                        _m_name = list[i].name;
                        _m_spriteIndex = NPGCommon.getItemIcon(list[i].pole);
                        break;
                    }
                }
            }


        }

        public static int sortPole(PoleInfo _a, PoleInfo _b)
        {
            return _a._m_score.CompareTo(_b._m_score);
        }
    }
}
