/*
 * A horse unit that loads its model from a config record, switches between running, standby and
 * hard-running animator triggers, and tests whether a line crosses its rectangular footprint in
 * the XZ plane. The footprint size and the trigger names come from the shared game config, while
 * the rope object and its head point are looked up in the loaded model. An offset-move mode
 * wanders around a fixed origin by chaining moveTo calls through the arrival callback, with its
 * own speed limits in place of the configured ones.
 */
using System;

using UnityEngine;

using AL.Grail;
using AL.ASlot;

#region Framework Core Version 3


#endregion

namespace FENTEDOR.Hotfix
{
    public class TameHorseGameHorseUnit : TameHorseGameLoadableBaseUnit
    {
        private float _m_fHalfWidth, _m_fHalfHeight;
        private TameHorseHorseRefObj _m_rfHorse;
        #region 动作
        private string _m_sHorseRunningTrigger, _m_sHorseStandbyTrigger, _m_sHorseHardRunningTrigger;
        #endregion
        #region 结点
        private GameObject _m_goLasso, _m_goLassoHeadPoint;
        #endregion
        #region 偏移移动
        /// <summary>
        /// Centre of the wander, taken from the position when the offset move starts.
        /// </summary>
        private Vector3 _m_fOffsetMoveOriginPos;
        private bool _m_bStartOffsetMove;
        #endregion
        #region 属性
        public float halfWidth { get { return _m_fHalfWidth; } }
        public float halfHeight { get { return _m_fHalfHeight; } }
        /// <summary>
        /// Valid only after the model has loaded.
        /// </summary>
        public Vector3 lassoHeadPos { get { return _m_goLassoHeadPoint.transform.position; } }
        public TameHorseHorseRefObj baseRef { get { return _m_rfHorse; } }
        #endregion

        public TameHorseGameHorseUnit(_ITameHorseGameUnitResMgr _resLoader, TameHorseHorseRefObj _horseRef) : base(_resLoader)
        {
            _m_fHalfWidth = HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_width / 2f;
            _m_fHalfHeight = HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_height / 2f;
            _m_sHorseRunningTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.running_animator_trigger;
            _m_sHorseStandbyTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.standby_animator_trigger;
            _m_sHorseHardRunningTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_hard_running_trigger;
            _m_rfHorse = _horseRef;
        }

        #region 功能函数
        public void setRunning() { setAnimatorTrigger(_m_sHorseRunningTrigger); }
        /// <summary>
        /// Needs the loaded model; shows the rope that was hidden on load.
        /// </summary>
        public void setBeCatched()
        {
            _m_goLasso.SetActive(true);
            setAnimatorTrigger(_m_sHorseHardRunningTrigger);
        }
        public void setStop() { setAnimatorTrigger(_m_sHorseStandbyTrigger); }
        /// <summary>
        /// Records the origin and sets the flag before the first move, because both the speed
        /// getters and _offsetMove read the flag.
        /// </summary>
        public void startOffsetMove() { _m_fOffsetMoveOriginPos = pos; _m_bStartOffsetMove = true; _offsetMove(); }
        /// <summary>
        /// Only clears the flag: the current move still finishes, and its arrival callback then
        /// returns without starting another.
        /// </summary>
        public void stopOffsetMove() { _m_bStartOffsetMove = false; }
        /// <summary>
        /// Builds the four edges of an axis-aligned rectangle centred on the position, half width
        /// along x and half height along z, intersects the check line with each edge and averages
        /// the points that count as intersecting. Example: a line from (-5,0) to (5,0) through a
        /// centre at the origin with half width 1 crosses left and right at x = -1 and x = 1,
        /// giving hit point (0, y, 0). With no hit, the point stays (0, pos.y, 0).
        /// </summary>
        public bool isHitMe(Vector3 _checkPointStart, Vector3 _checkPointEnd, out Vector3 _hitPoint)
        {
            _hitPoint = new Vector3(0, pos.y, 0);
            Vector2 _center = pos.ToXZPlane();
            Line _checkLine = new Line(_checkPointStart.ToXZPlane(), _checkPointEnd.ToXZPlane());
            Line _left = new Line(_center + new Vector2(-_m_fHalfWidth, -_m_fHalfHeight), _center + new Vector2(-_m_fHalfWidth, _m_fHalfHeight));
            Line _up = new Line(_center + new Vector2(-_m_fHalfWidth, _m_fHalfHeight), _center + new Vector2(_m_fHalfWidth, _m_fHalfHeight));
            Line _right = new Line(_center + new Vector2(_m_fHalfWidth, _m_fHalfHeight), _center + new Vector2(_m_fHalfWidth, -_m_fHalfHeight));
            Line _down = new Line(_center + new Vector2(_m_fHalfWidth, -_m_fHalfHeight), _center + new Vector2(-_m_fHalfWidth, -_m_fHalfHeight));
            Vector2 _leftHitPoint = new Vector2(), _upHitPoint = new Vector2(), _rightHitPoint = new Vector2(), _downHitPoint = new Vector2();
            Intersection _leftCheck = GeometryHelper.IntersectionOf(_checkLine, _left, ref _leftHitPoint);
            Intersection _upCheck = GeometryHelper.IntersectionOf(_checkLine, _up, ref _upHitPoint);
            Intersection _rightCheck = GeometryHelper.IntersectionOf(_checkLine, _right, ref _rightHitPoint);
            Intersection _downCheck = GeometryHelper.IntersectionOf(_checkLine, _down, ref _downHitPoint);
            int _hitPointCount = 0;
            if (_leftCheck == Intersection.intersecting)
            {
                _hitPointCount += 1;
                _hitPoint = new Vector3(_hitPoint.x + _leftHitPoint.x, _hitPoint.y, _hitPoint.z + _leftHitPoint.y);
            }
            if (_upCheck == Intersection.intersecting)
            {
                _hitPointCount += 1;
                _hitPoint = new Vector3(_hitPoint.x + _upHitPoint.x, _hitPoint.y, _hitPoint.z + _upHitPoint.y);
            }
            if (_rightCheck == Intersection.intersecting)
            {
                _hitPointCount += 1;
                _hitPoint = new Vector3(_hitPoint.x + _rightHitPoint.x, _hitPoint.y, _hitPoint.z + _rightHitPoint.y);
            }
            if (_downCheck == Intersection.intersecting)
            {
                _hitPointCount += 1;
                _hitPoint = new Vector3(_hitPoint.x + _downHitPoint.x, _hitPoint.y, _hitPoint.z + _downHitPoint.y);
            }
            if (_hitPointCount != 0) _hitPoint = new Vector3(_hitPoint.x / _hitPointCount, _hitPoint.y, _hitPoint.z / _hitPointCount);
            AdvDebug.LogWarningCategory("hitPoint", _hitPointCount, "; ", _hitPoint);
            return _hitPointCount > 0;
        }
        public void loadUnit(Action<TameHorseGameLoadableBaseUnit> _complete)
        {
            // Without a config record nothing loads and the callback never runs.
            if (_m_rfHorse == null) return;
            loadUnit(_m_rfHorse.actor, _complete);
        }
        /// <summary>
        /// Tilts the whole loaded root; stopRotationWhenMove passes null so tilting stops.
        /// </summary>
        public void useRotationWhenMove() { useRotationWhenMove(_m_transRootNode); }
        public void stopRotationWhenMove() { useRotationWhenMove(null); }
        public bool checkGOIsMe(GameObject _go)
        {
            // False before load or after discard, when the root is null.
            return _m_transRootNode != null && _go == _m_transRootNode.gameObject;
        }
        protected override void onUnitLoaded(GameObject _go)
        {
            RecursiveGameObject _tempGO = new RecursiveGameObject(_go);
            // Child paths are fixed; the rope starts hidden until setBeCatched.
            _m_goLasso = _tempGO["ma"]["Rope"].gameObject;
            _m_goLassoHeadPoint = _tempGO["ma"]["Bone024"]["LassoHead"].gameObject;
            _m_goLasso.SetActive(false);
        }
        protected override void onDiscard()
        {
            // Hides the rope before base.onDiscard hands the object back to the loader, so a
            // reused object comes back with the rope hidden, as on load.
            _m_goLasso.SetActive(false);
            _m_goLasso = null;
            _m_goLassoHeadPoint = null;
            _m_rfHorse = null;
            base.onDiscard();
        }
        /// <summary>
        /// Offset-move limits apply while the flag is set; the getters are read on every update, so
        /// toggling the flag changes the limits mid-move.
        /// </summary>
        protected override float getMoveSpeed()
        {
            if (_m_bStartOffsetMove) return 5;
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_move_speed;
        }
        protected override float getMoveAcceleration()
        {
            if (_m_bStartOffsetMove) return 2;
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_move_acceleration;
        }
        protected override float getMoveDeceleration()
        {
            if (_m_bStartOffsetMove) return 2;
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_move_deceleration;
        }
        private void _offsetMove()
        {
            if (!_m_bStartOffsetMove) return;
            // insideUnitCircle lies within radius 1; scaling it by a random 0..half width keeps
            // the point within half width of the origin.
            Vector2 _childCircle = UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(0, _m_fHalfWidth);
            Vector3 _nextDis = _m_fOffsetMoveOriginPos + new Vector3(_childCircle.x, 0, _childCircle.y);
            // Passing itself as the arrival callback makes each arrival pick the next point, until
            // stopOffsetMove clears the flag.
            moveTo(_nextDis, _offsetMove);
        }
        #endregion
    }
}
