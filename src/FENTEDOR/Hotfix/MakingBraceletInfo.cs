/*
 * Copies the grade id, score and jewel ids out of a HotfixCommon.Intimacy_makeBraceletInfo into
 * read-only properties.
 */
using System.Collections.Generic;
using Hotfix;
using HotfixCommon = Hotfix.HotfixCommon;
using UnityEngine;
namespace FENTEDOR.Hotfix
{
    public class MakingBraceletInfo
    {
        private long _m_lGradeId;
        
        private long _m_lScore;
        
        private List<long> _m_lJewelIdList;
        
        public long GradeId
        {
            get { return _m_lGradeId; }
        }
        
        public long Score
        {
            get { return _m_lScore; }
        }
        
        public List<long> JewelIdList
        {
            get { return _m_lJewelIdList; }
        }

        public MakingBraceletInfo(HotfixCommon.Intimacy_makeBraceletInfo _data)
        {
            // A null argument leaves GradeId and Score at 0 and JewelIdList null.
            if (_data == null)
                return;
            _m_lGradeId = _data.getGradeId();
            _m_lScore = _data.getScore();
            // A new list filled with the source's ids, so this object holds its own list instance.
            _m_lJewelIdList = new List<long>();
            _m_lJewelIdList.AddRange(_data.getJewelIdList());
        }
    }
}
