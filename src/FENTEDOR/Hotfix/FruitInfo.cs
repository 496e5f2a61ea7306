/*
 * Pairs a fruit's config record, looked up once by id, with a count that server pushes overwrite.
 */
using Hotfix.HotfixCommon;
using UnityEngine;
using Random = UnityEngine.Random;

namespace FENTEDOR.Hotfix
{
    public class FruitInfo
    {
        private GeneralFruitsInfoRefObj _m_fruitsInfo;
        private int _m_num;

        public GeneralFruitsInfoRefObj fruitsInfo => _m_fruitsInfo;
        public int num => _m_num;

        public FruitInfo(long _fruitId, int _num)
        {
            // Can hold null for an unknown id; lookups in this code skip such entries.
            _m_fruitsInfo = HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.getRef(_fruitId);
            _m_num = _num;
        }

        public void updateNum(int _num)
        {
            _m_num = _num;
        }
    }
}
