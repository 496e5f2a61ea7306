/*
 * Describes one horse area: its config record, its centre taken from a scene object's local
 * position, and half of the configured area width and height. It hands out random points inside
 * that rectangle in the XZ plane, remembering the point given to the last horse that asked.
 */
using UnityEngine;

using AL.Grail;
using AL.ASlot;

#region Framework Core Version 3


#endregion

namespace FENTEDOR.Hotfix
{
    public class TameHorseGameHorseArea
    {
        private TameHorseAreaRefObj _m_rfAreaRef;
        private Vector3 _m_vAreaCenterPos;
        private float _m_fHalfAreaWidth, _m_fHalfAreaHeight;
        private long _m_lCurrentHorseUniqueId;
        private Vector3 _m_vCurrentHorse;
        #region 属性
        public long areaId
        {
            get
            {
                // Zero when the area id had no config record.
                if (_m_rfAreaRef == null) return 0;
                return _m_rfAreaRef.id;
            }
        }
        public Vector3 areaPos { get { return _m_vAreaCenterPos; } }
        #endregion
        public TameHorseGameHorseArea(RecursiveGameObject _horseArea, long _areaId)
        {
            _m_rfAreaRef = HotfixRefdataCoreMgr.instance.tameHorseAreaCore.getRef(_areaId);
            _m_fHalfAreaWidth = HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_area_width / 2f;
            _m_fHalfAreaHeight = HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_area_height / 2f;
            _m_vAreaCenterPos = _horseArea.transform.localPosition;
            // -1 makes the first getRandomPos call always pick a new point.
            _m_lCurrentHorseUniqueId = -1;
        }
        #region 功能函数
        public Vector3 getRandomPos(long _horseUniqueId)
        {
            // Only the last horse id is remembered: repeated calls for the same horse return the
            // same point, and any other id replaces it with a new point.
            if (_m_lCurrentHorseUniqueId == _horseUniqueId) return _m_vCurrentHorse;
            _m_lCurrentHorseUniqueId = _horseUniqueId;
            _m_vCurrentHorse = new Vector3(Random.Range(_m_vAreaCenterPos.x - _m_fHalfAreaWidth, _m_vAreaCenterPos.x + _m_fHalfAreaWidth), _m_vAreaCenterPos.y, Random.Range(_m_vAreaCenterPos.z - _m_fHalfAreaHeight, _m_vAreaCenterPos.z + _m_fHalfAreaHeight));
            return _m_vCurrentHorse;
        }
        /// <summary>
        /// Float range from 0 to a quarter of the area width; an area width of 8 gives 0..2.
        /// </summary>
        public float getRandomSalfOffsetValue() { return Random.Range(0, _m_fHalfAreaWidth / 2f); }
        #endregion
    }
}
