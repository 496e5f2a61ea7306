/*
 * Holds one moving jewel's data: its ids and key, its GameObject, the slot it sits in now, the
 * slot it moves to next, a start angle and a special flag. The ids, key, GameObject and angle are
 * fixed at construction; only the two positions (through the set methods) and IsSpecial can change
 * afterwards.
 */
using Hotfix;
using UnityEngine;
namespace FENTEDOR.Hotfix
{
    public class JewelMoveInfo
    {
        private long _m_lJewelId;
        private long _m_lUniqueId;
        private string _m_lUniqueKey;
        private GameObject _m_gGameObject;
        private JewelPosition _m_tCurJewelPosition;
        private JewelPosition _m_tNextJewelPosition;
        private long _m_lStartAngle;

        /// <summary>
        /// Starts false in the constructor and changes only through the IsSpecial setter.
        /// </summary>
        private bool _m_bIsSpecial;
        
        public long JewelId
        {
            get
            {
                return _m_lJewelId;
            }
        }
        public long JewelUniqueId
        {
            get { return _m_lUniqueId; }
        }
        public string UniqueKey
        {
            get { return _m_lUniqueKey; }
        }
        
        public GameObject JewelGameObject
        {
            get { return _m_gGameObject; }
        }
        
        public JewelPosition CurPosition
        {
            get { return _m_tCurJewelPosition; }
        }
        
        public JewelPosition NextPosition
        {
            get { return _m_tNextJewelPosition; }
        }
        public long StartAngle
        {
            get { return _m_lStartAngle; }
        }
        
        public bool IsSpecial
        {
            get { return _m_bIsSpecial; }
            set { _m_bIsSpecial = value; }
        }
        /// <summary>
        /// Keeps the position objects it is given by reference, unlike the set methods below.
        /// </summary>
        public JewelMoveInfo(long _jewelId, long _uniqueId, string _uniqueKey, GameObject _gameObject, JewelPosition _curJewelPosition,
                                            JewelPosition _nextJewelPosition, long _startAngle)
        {
            _m_lJewelId = _jewelId;
            _m_lUniqueId = _uniqueId;
            _m_lUniqueKey = _uniqueKey;
            _m_gGameObject = _gameObject;
            _m_tCurJewelPosition = _curJewelPosition;
            _m_tNextJewelPosition = _nextJewelPosition;
            _m_lStartAngle = _startAngle;
            _m_bIsSpecial = false;
        }

        public void setCurPosition(JewelPosition _jewelPosition)
        {
            // Cleared first so that a null argument leaves no current slot rather than the old
            // one.
            _m_tCurJewelPosition = null;
            if (_jewelPosition != null)
            {
                // Built from the argument's index and transform, so the stored position is a new
                // object and not the caller's instance.
                _m_tCurJewelPosition = new JewelPosition(_jewelPosition.index, _jewelPosition.transform);
            }
        }

        public void setNextPosition(JewelPosition _jewelPosition)
        {
            // Same rule as setCurPosition: null clears the next slot, otherwise a new
            // JewelPosition built from the argument's index and transform is kept.
            _m_tNextJewelPosition = null;
            if (_jewelPosition != null)
            {
                _m_tNextJewelPosition = new JewelPosition(_jewelPosition.index, _jewelPosition.transform);
            }
        }
    }
}
