/*
 * A lasso unit whose loaded model holds a ring and a rope line. While it moves, the ring is raised
 * in proportion to its current speed, and updateRopePoint turns the model root to face
 * horizontally along the rope and sets the line's two end points. Speed limits and the model come
 * from the shared game config, and the ring, line and root transforms are found when the model
 * loads.
 */
using System;

using UnityEngine;

using AL.ASlot;

#region Framework Core Version 3


#endregion

namespace FENTEDOR.Hotfix
{
    public class TameHorseGameLassoUnit : TameHorseGameLoadableBaseUnit
    {
        private float _m_fLassoFlyMaxHeight, _m_fLassoFlyOriginHeight;
        private Transform _m_transLassoOffsetRoot;
        private GameObject _m_transShowRoot;
        private Transform _m_transLassoHeadPoint, _m_transLassoRotationRoot;
        private LineRenderer _m_renderRopenRender;

        public TameHorseGameLassoUnit(_ITameHorseGameUnitResMgr _resLoader) : base(_resLoader) { }

        public void loadUnit(Action<TameHorseGameLoadableBaseUnit> _onComplete)
        {
            loadUnit(HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_actor_index, _onComplete);
        }
        /// <summary>
        /// Needs the loaded model; draws from the given start to the ring's current position,
        /// converting both world points into the line renderer's own space before setting them.
        /// </summary>
        public void updateRopePoint(Vector3 _beginWorldPos)
        {
            _m_transLassoRotationRoot.forward = new Vector3(_m_transLassoHeadPoint.position.x - _beginWorldPos.x, 0, _m_transLassoHeadPoint.position.z - _beginWorldPos.z);
            _m_renderRopenRender.SetPosition(0, _m_renderRopenRender.transform.InverseTransformPoint(_beginWorldPos));
            _m_renderRopenRender.SetPosition(1, _m_renderRopenRender.transform.InverseTransformPoint(_m_transLassoHeadPoint.position));
        }
        public void updateRopePoint(Vector3 _beginWorldPos, Vector3 _endWorldPos)
        {
            // Unlike the one-argument form, this does nothing before the model has loaded.
            if (_m_renderRopenRender == null) return;
            _m_transLassoRotationRoot.forward = new Vector3(_endWorldPos.x - _beginWorldPos.x, 0, _endWorldPos.z - _beginWorldPos.z);
            _m_renderRopenRender.SetPosition(0, _m_renderRopenRender.transform.InverseTransformPoint(_beginWorldPos));
            _m_renderRopenRender.SetPosition(1, _m_renderRopenRender.transform.InverseTransformPoint(_endWorldPos));
        }
        public void setLassoShow(bool _newState) { _m_transShowRoot.SetActive(_newState); }
        protected override void onUnitLoaded(GameObject _go)
        {
            RecursiveGameObject _tempGO = new RecursiveGameObject(_go);
            _m_transLassoOffsetRoot = _tempGO["RopeRing"].transform;
            _m_transShowRoot = _tempGO["RopeRing"].gameObject;
            _m_renderRopenRender = _tempGO["RopeLine"].gameObject.GetComponent<LineRenderer>();
            // The head point is the ring itself, so the rope ends wherever the ring is.
            _m_transLassoHeadPoint = _m_transLassoOffsetRoot.transform;
            _m_transLassoRotationRoot = _go.transform;

            // The ring flies between its authored height and that height plus the configured
            // offset.
            _m_fLassoFlyOriginHeight = _m_transLassoOffsetRoot.localPosition.y;
            _m_fLassoFlyMaxHeight = _m_fLassoFlyOriginHeight + HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_fly_height_offset;
        }
        /// <summary>
        /// Height follows the speed fraction: origin 0.5, offset 2 and speed 3 of a maximum 6 give
        /// 0.5 + 2 × 0.5 = 1.5. Mathf.Lerp clamps the fraction to 0..1.
        /// </summary>
        protected override void onMoving() { _m_transLassoOffsetRoot.localPosition = _m_transLassoOffsetRoot.localPosition.SetY(Mathf.Lerp(_m_fLassoFlyOriginHeight, _m_fLassoFlyMaxHeight, curSpeed / moveSpeed)); }
        protected override void onDiscard()
        {
            if (_m_renderRopenRender != null)
            {
                // Collapses the rope to a single point before the base class returns the object.
                _m_renderRopenRender.SetPosition(0, Vector3.zero);
                _m_renderRopenRender.SetPosition(1, Vector3.zero);
            }
            base.onDiscard();
        }
        protected override float getMoveSpeed() { return HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_move_speed; }
        protected override float getMoveAcceleration() { return HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_move_acceleration; }
        protected override float getMoveDeceleration() { return HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_move_deceleration; }
    }
}
