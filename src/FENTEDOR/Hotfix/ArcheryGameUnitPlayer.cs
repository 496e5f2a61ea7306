/*
 * Controls the player's archer: it holds the bow transforms, turns screen input into aim rotation
 * and fires arrows by requesting arrow units from ArcheryGameMgr. The constructor resolves fixed
 * child paths on the actor and reads the aim area and degree ranges from the archeryGameCore
 * config. A shot either casts a ray from a screen point against the ground mask and sends the
 * arrow to the hit point, or sends one homing arrow to each listed enemy. Animator triggers switch
 * between idle, aim and fire, and the skill effect root starts hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class ArcheryGameUnitPlayer : ArcheryGameUnitBase
    {
        /// <summary>
        /// Rotated to aim; its parent is the space in which arrows are placed.
        /// </summary>
        private Transform _m_transPlayerRoot;
        private Transform _m_transPlayer;
        private Transform _m_transArrowStartPos;

        private GameObject  _m_goSfxRoot;
                            
        private const string    _m_idleTrigger   = "idle";
        private const string    _m_aimTrigger    = "aim2";
        private const string    _m_fireTrigger   = "fire";

        private Rect        _m_screenAimArea;
        private Vector2     _m_xAimDegreeRange;
        private Vector2     _m_yAimDegreeRange;

        public ArcheryGameUnitPlayer(RecursiveGameObject _recursiveObj, string _actor)
        {
            _m_transPlayerRoot  = _recursiveObj.transform;
            _m_transPlayer      = _recursiveObj[_actor].transform;
            setMyAnimator(_m_transPlayer.GetComponentInChildren<Animator>());

            // Fixed bone path on the bow; arrows start from this marker's position and rotation.
            _m_transArrowStartPos   = _recursiveObj[_actor]["gong"]["Bone004"]["Bone005"]["arrow_start_pos"].transform;
            _m_goSfxRoot            = _recursiveObj[_actor]["gong"]["Bone004"]["Bone005"]["sfx_parents"].gameObject; 

            _m_screenAimArea    = HotfixRefdataCoreMgr.instance.archeryGameCore.screen_aim_area;
            _m_xAimDegreeRange  = HotfixRefdataCoreMgr.instance.archeryGameCore.aim_x_degree_range;
            _m_yAimDegreeRange  = HotfixRefdataCoreMgr.instance.archeryGameCore.aim_y_degree_range;

            if (_m_transPlayerRoot == null)
            {
                Debug.LogError("_m_transPlayerRoot  玩家根节点节点 获取失败~");
            }

            ALUGUICommon.setGameObjEnable(_m_goSfxRoot, false);
        }

        // 射击
        public void shooting(Vector2 _pos, long _useSkillId)
        {
            setAnimatorTrigger(_m_fireTrigger);
            _shooting(_pos, _useSkillId);
        }
        /// <summary>
        /// One fire trigger is set for the whole volley, then one arrow per enemy; null entries are
        /// skipped in _shooting.
        /// </summary>
        public void shooting(List<ArcheryGameUnitEnemy> _enemyList, long _useSkillId)
        {
            if (_enemyList == null)
            {
                return;
            }

            setAnimatorTrigger(_m_fireTrigger);

            for (int i = 0; i < _enemyList.Count; ++i)
            {
                _shooting(_enemyList[i], _useSkillId);
            }
        }

        public void takeAim()
        {
            setAnimatorTrigger(_m_aimTrigger);
        }
        public void idle()
        {
            setAnimatorTrigger(_m_idleTrigger);
        }

        // 展示技能特效
        public void showSkillSfx()
        {
            ALUGUICommon.setGameObjEnable(_m_goSfxRoot, true);
        }
        public void hideSkillSfx()
        {
            ALUGUICommon.setGameObjEnable(_m_goSfxRoot, false);
        }

        public void setLocalEulerAnglesByScreen(Vector2 _screenPos)
        {
            // Divides by the screen size to get 0 to 1, so pixel (960, 540) on 1920x1080 becomes
            // (0.5, 0.5) before Remap turns the configured aim area into the degree ranges.
            Vector2 screenSize = _screenPos / new Vector2(Screen.width, Screen.height);
            var xDegree = screenSize.x.Remap(_m_screenAimArea.x, _m_screenAimArea.x + _m_screenAimArea.width,
                                             _m_xAimDegreeRange.x, _m_xAimDegreeRange.y);
            var yDegree = screenSize.y.Remap(_m_screenAimArea.y, _m_screenAimArea.y + _m_screenAimArea.height,
                                             _m_yAimDegreeRange.x, _m_yAimDegreeRange.y);

            // Horizontal input becomes yaw about y; vertical input is negated into rotation about
            // z.
            _m_transPlayerRoot.localEulerAngles = new Vector3(0, xDegree, -yDegree);
        }
        public void setLookAt(Vector3 _target)
        {
            // Points the root's forward axis at the target; the ray is only a three-second debug
            // line.
            var forward = (_target - _m_transPlayerRoot.position).normalized;
            _m_transPlayerRoot.forward = forward;

            Debug.DrawRay(_m_transPlayerRoot.position, forward * 10000000, Color.red, 3);
        }

        private void _shooting(Vector2 _screenPos, long _useSkillId)
        {
            var ray = WCGCameraController.instance.controlCamera.ScreenPointToRay(_screenPos);
            // Only the ground mask is tested; a miss sends ARCHERY_INVALID_SHOOTING and no arrow
            // is created.
            var bResult = Physics.Raycast(ray, out var hit, float.MaxValue, HotfixConst.Mask_archery_take_aim_raycast_ground);

            Debug.DrawLine(ray.origin, ray.direction * 10000000, Color.green, 3);

            if (bResult)
            {
                ArcheryGameMgr.instance.onAddArrow(_useSkillId, (_arrowUnit) =>
                {
                    // The arrow is parented to the player root's parent, so the start point is
                    // converted into that local space, and the world rotation is copied from the
                    // start marker.
                    _arrowUnit.setParent(_m_transPlayerRoot.parent);

                    // 设置箭初始位置
                    _arrowUnit.setLocalPos(_m_transPlayerRoot.parent.transform.InverseTransformPoint(_m_transArrowStartPos.position));
                    _arrowUnit.go.transform.eulerAngles = _m_transArrowStartPos.eulerAngles;

                    // 设置箭目标位置
                    var pos = _m_transPlayerRoot.parent.transform.InverseTransformPoint(hit.point);
                    // The target is the hit point in the same local space, shifted 0.5 units along
                    // negative x.
                    _arrowUnit.moveTo(pos + Vector3.right * -0.5f);

                    // 播放射击音效
                    ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_SHOOTING_START);
                });

                return;
            }
            
            ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_INVALID_SHOOTING);
        }
        
        private void _shooting(ArcheryGameUnitEnemy _enemyUnit, long _useSkillId)
        {
            if (_enemyUnit == null)
            {
                return;
            }

            ArcheryGameMgr.instance.onAddArrow(_useSkillId, (_arrowUnit) =>
            {
                _arrowUnit.setParent(_m_transPlayerRoot.parent);

                // 设置箭初始位置
                _arrowUnit.setLocalPos(_m_transPlayerRoot.parent.transform.InverseTransformPoint(_m_transArrowStartPos.position));
                _arrowUnit.go.transform.eulerAngles = _m_transArrowStartPos.eulerAngles;
                // This overload homes the arrow onto the enemy unit instead of a fixed point.
                _arrowUnit.moveTo(_enemyUnit);

                // 播放射击音效
                ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_SHOOTING_START);
            });
        }
    }
}
