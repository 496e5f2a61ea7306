/*
 * Moves a unit across the XZ plane each frame, either steering toward a target point with an
 * arrival callback or following a normalized input direction, while easing speed up and down with
 * limits read from subclasses. The position is held in a recorder field and mirrored onto an
 * optional root transform, clamped to an optional rectangle. Animator trigger and playback speed
 * are also remembered, so a root node or animator attached later picks them up. update must run
 * once per frame: it changes speed, moves the unit, raises the onMoveStart, onMoving, onMoveStop
 * and onUpdate hooks, and eases a side tilt toward the heading in fixed 0.03 s steps. discard runs
 * the subclass hook first and then clears every reference.
 */
using System;

using UnityEngine;

using AL.Grail;
using AL.ASlot;

namespace FENTEDOR.Hotfix
{
    public abstract class TameHorseGameBaseUnit
    {
        protected Transform _m_transRootNode;

        /// <summary>
        /// Fixed step for the tilt easing; update spends accumulated frame time in steps of this
        /// size, so the easing rate does not depend on frame rate.
        /// </summary>
        private const float _m_fMoveRotationFixedUpdateDeltaTime = 0.03f;
        /// <summary>
        /// Target roll in degrees while heading along x; the head yaw target uses the opposite sign
        /// with its own maximum.
        /// </summary>
        private const float _m_fMoveRotationMax = 10f;
        private const float _m_fMoveHeadRotationMax = 4.5f;

        private Vector3 _m_vPosRecorder;
        private Vector3 _m_vMoveDir;
        /// <summary>
        /// Heading actually used for movement; it can differ from _m_vMoveDir while the unit is
        /// still braking along an earlier heading, and it is zero whenever speed is zero.
        /// </summary>
        private Vector3 _m_vRealMoveDir;
        private float _m_fCurSpeed;
        /// <summary>
        /// Speed at the start of the current update, compared with the new speed to detect when
        /// motion starts and stops.
        /// </summary>
        private float _m_fLastSpeed;
        private bool _m_bIsMoveToTargetPosModel;
        private Vector3 _m_vTargetPos;
        private Action _m_aOnArriveTargetPos;

        private Animator _m_aAnimator;
        private string _m_sCurTrigger;
        private float _m_fCurAnimSpeed = 1;

        private Transform _m_transRotationMove;
        private float _m_fCurMoveRotation, _m_fCurMoveHeadRotation, _m_fTargetMoveRotation, _m_fTargetMoveHeadRotation, _m_fMoveRotationFixedUpdateTime;

        /// <summary>
        /// Limit on the XZ position, with the rect's y axis standing for z; a rect with zero width
        /// or height turns clamping off, which is the default.
        /// </summary>
        private Rect _m_rectPosRange;
        #region 属性
        protected abstract float getMoveSpeed();
        protected abstract float getMoveAcceleration();
        protected abstract float getMoveDeceleration();
        /// <summary>
        /// These forward to the abstract getters, which are called afresh on every read, so a
        /// subclass can change its limits at any time, even mid-move.
        /// </summary>
        public float moveSpeed { get { return _m_fMoveSpeed; } }
        public float moveAcceleration { get { return _m_fMoveAcceleration; } }
        public float moveDeceleration { get { return _m_fMoveDeceleration; } }
        public Vector3 pos { get { return _m_vPosRecorder; } }
        public float curSpeed { get { return _m_fCurSpeed; } }

        protected float _m_fMoveSpeed { get { return getMoveSpeed(); } }
        protected float _m_fMoveAcceleration { get { return getMoveAcceleration(); } }
        protected float _m_fMoveDeceleration { get { return getMoveDeceleration(); } }
        /// <summary>
        /// Every position write goes through this setter: if a limit rect is set and the point lies
        /// outside it, x is clamped to xMin..xMax and z to yMin..yMax while y is kept. Example:
        /// rect (0,0,10,10) and point (12,1,-3) give (10,1,0).
        /// </summary>
        private Vector3 _m_vPos
        {
            get { return _m_vPosRecorder; }
            set
            {
                Vector3 _tempValue = value;
                if (_m_rectPosRange.width != 0 && _m_rectPosRange.height != 0 && !_m_rectPosRange.Contains(_tempValue.ToXZPlane()))
                    _tempValue = new Vector3(Mathf.Clamp(_tempValue.x, _m_rectPosRange.xMin, _m_rectPosRange.xMax), _tempValue.y, Mathf.Clamp(_tempValue.z, _m_rectPosRange.yMin, _m_rectPosRange.yMax));
                _m_vPosRecorder = _tempValue;
                if (_m_transRootNode != null) _m_transRootNode.localPosition = _tempValue;
            }
        }
        #endregion
        public TameHorseGameBaseUnit()
        {
            _m_fCurMoveRotation = _m_fCurMoveHeadRotation = _m_fTargetMoveRotation = _m_fTargetMoveHeadRotation = 0;
            _m_rectPosRange = new Rect(0, 0, 0, 0);
        }
        #region 功能函数
        public void setMyRootNode(Transform _rootNode)
        {
            _m_transRootNode = _rootNode;
            // Pushes the already recorded position onto the new node, so a node attached after
            // setPos starts in place.
            if (_m_transRootNode != null) _m_transRootNode.localPosition = _m_vPos;
        }
        public void setMyAnimator(Animator _animator)
        {
            _m_aAnimator = _animator;
            if (_m_aAnimator != null)
            {
                // Replays the last trigger and playback speed, so calls made before the animator
                // existed still take effect.
                if (!string.IsNullOrEmpty(_m_sCurTrigger)) _m_aAnimator.SetTrigger(_m_sCurTrigger);
                _m_aAnimator.speed = _m_fCurAnimSpeed;
            }
        }
        public void setPosRange(Rect _posLimit)
        {
            _m_rectPosRange = _posLimit;
        }
        /// <summary>
        /// 只有这个函数调用进去，本体才会开始移动时的朝向，而正常情况下，本体是不会进行旋转的
        /// </summary>
        /// <param name="_moveRotationRoot"></param>
        public void useRotationWhenMove(Transform _moveRotationRoot)
        {
            // Applies the current tilt at once; passing null stops tilting but leaves the old
            // transform at its last rotation.
            _m_transRotationMove = _moveRotationRoot;
            if (_moveRotationRoot != null) _m_transRotationMove.rotation = Quaternion.Euler(0f, _m_fCurMoveHeadRotation, _m_fCurMoveRotation);
        }
        public void setAnimatorTrigger(string _trigger)
        {
            _m_sCurTrigger = _trigger;
            if (_m_aAnimator != null && !string.IsNullOrEmpty(_m_sCurTrigger)) _m_aAnimator.SetTrigger(_m_sCurTrigger);
        }
        /// <summary>
        /// Resets every trigger parameter on the animator; _m_sCurTrigger is left as is, so a later
        /// setMyAnimator fires it again.
        /// </summary>
        public void resetAllTrigger()
        {
            if (_m_aAnimator == null) return;
            AnimatorControllerParameter _ac = null;
            for (int i = 0; i < _m_aAnimator.parameterCount; i++)
            {
                _ac = _m_aAnimator.GetParameter(i);
                if (_ac.type == AnimatorControllerParameterType.Trigger) _m_aAnimator.ResetTrigger(_ac.name);
            }
        }
        public void setAnimatorPlaySpeed(float _speed)
        {
            _m_fCurAnimSpeed = _speed;
            if (_m_aAnimator != null) _m_aAnimator.speed = _m_fCurAnimSpeed;
        }
        /// <summary>
        /// Teleports and cancels any movement; a pending arrival callback is dropped without being
        /// called, and because the next update samples the zeroed speed as the last speed,
        /// onMoveStop is not raised.
        /// </summary>
        public void setPos(Vector3 _newPos)
        {
            _m_vPos = _newPos;
            _m_vMoveDir = Vector3.zero;
            _m_fCurSpeed = 0;
            _m_bIsMoveToTargetPosModel = false;
            _m_aOnArriveTargetPos = null;
        }
        public void moveTo(Vector3 _targetPos, Action _onComplete = null)
        {
            // Clamps the target with the same rule as the position setter, so a target outside the
            // limit rect becomes its nearest point inside and can still be reached.
            if (_m_rectPosRange.width != 0 && _m_rectPosRange.height != 0 && !_m_rectPosRange.Contains(_targetPos.ToXZPlane()))
                _targetPos = new Vector3(Mathf.Clamp(_targetPos.x, _m_rectPosRange.xMin, _m_rectPosRange.xMax), _targetPos.y, Mathf.Clamp(_targetPos.z, _m_rectPosRange.yMin, _m_rectPosRange.yMax));
            // Unity's Vector3 equality allows a tiny tolerance; when it holds, the callback is
            // invoked synchronously within this call.
            if (_m_vPos == _targetPos)//已经是目标点，不需要移动，执行相应函数结束
            {
                if (_onComplete != null) _onComplete();
                _m_bIsMoveToTargetPosModel = false;
                _m_aOnArriveTargetPos = null;
            }
            else
            {
                // Current speed is kept, so a moving unit carries its momentum into the new
                // target; clearing the input direction keeps an old direction from taking over
                // once target mode ends.
                _m_vMoveDir = Vector3.zero;
                _m_bIsMoveToTargetPosModel = true;
                _m_vTargetPos = _targetPos;
                _m_aOnArriveTargetPos = _onComplete;
            }
        }
        public void moveDir(Vector3 _dir)
        {
            // A zero vector stays zero after normalizing, which update treats as no input and
            // brakes.
            _m_vMoveDir = _dir.normalized;
            _m_bIsMoveToTargetPosModel = false;
            _m_aOnArriveTargetPos = null;
        }
        public void update()
        {
            // Captured before any change so the hooks below can compare old and new speed.
            _m_fLastSpeed = _m_fCurSpeed;
            if (_m_bIsMoveToTargetPosModel)
            {
                Vector3 _remainderMoveDir = _m_vTargetPos - _m_vPos;
                // True when the remaining vector lies within half a degree of the current heading.
                // If the unit is moving off that line, for example after the target changed, it
                // brakes along the old heading and only re-aims once its speed has reached zero.
                bool _remainderDirIsInvert = Vector3.Angle(_remainderMoveDir, _m_vRealMoveDir) < 0.5f;
                if (_m_fCurSpeed != 0 && !_remainderDirIsInvert)//已经开始移动，不再需要反转方向速度归零，直接走减速程序
                {
                    if (moveAcceleration == 0f)
                        _m_fCurSpeed = 0f;
                    else
                        _m_fCurSpeed -= moveDeceleration * Time.deltaTime;
                }
                else
                {
                    _m_vRealMoveDir = _remainderMoveDir.normalized;//存储真正的方向，以免修改方向时反复修改
                    float _remainderLength = _remainderMoveDir.magnitude;
                    float _decelerationDistance;
                    // Braking distance v²/(2d): speed 4 and deceleration 2 give 16/2/2 = 4, so
                    // braking begins once 4 units or less remain. With zero deceleration the
                    // distance is 0 and braking never starts early.
                    if (_m_fMoveDeceleration != 0)
                        _decelerationDistance = -(_m_fCurSpeed * _m_fCurSpeed) / 2 / -_m_fMoveDeceleration;
                    else
                        _decelerationDistance = 0;
                    if (_decelerationDistance >= _remainderLength)//剩余距离即将小于减速距离，开始减速
                    {
                        if (moveAcceleration == 0f)
                            _m_fCurSpeed = 0f;
                        else
                            _m_fCurSpeed -= moveDeceleration * Time.deltaTime;
                    }
                    else
                    {
                        if (moveAcceleration == 0f)
                            _m_fCurSpeed = moveSpeed;//没有加速度的速度就等于真实速度
                        else
                            _m_fCurSpeed += moveAcceleration * Time.deltaTime;
                    }
                    // Snaps to the target when this frame's step would reach or overshoot it. The
                    // mode flag is cleared before the arrival callback, so a callback that calls
                    // moveTo again starts a fresh move. The early return skips the clamp and tilt
                    // step for this frame. A unit that starts from rest and arrives in the same
                    // frame gets onMoving but neither onMoveStart nor onMoveStop.
                    if (_m_fCurSpeed * Time.deltaTime >= _remainderLength)//当前速度大于等于剩余长度，认为可以直接抵达，直接剩余长度
                    {
                        _m_vPos = _m_vTargetPos;
                        _m_fCurSpeed = 0;
                        _m_vRealMoveDir = Vector3.zero;
                        onMoving();
                        if (_m_fLastSpeed != 0) onMoveStop();
                        _m_bIsMoveToTargetPosModel = false;
                        if (_m_aOnArriveTargetPos != null) _m_aOnArriveTargetPos();
                        onUpdate();
                        return;
                    }
                }
            }
            else
            {
                bool _dirIsInvert = Vector3.Angle(_m_vMoveDir, _m_vRealMoveDir) < 0.5f;
                // Brakes when there is no input, or when already moving and the input differs from
                // the real heading by half a degree or more; the input heading is adopted only
                // from rest or when it is within half a degree of the current one.
                if (_m_vMoveDir.magnitude == 0 || (_m_fCurSpeed != 0 && !_dirIsInvert))//输入无移动或者已经开始移动但是输入方向相反
                {
                    if (moveAcceleration == 0f)
                        _m_fCurSpeed = 0;//人物无加速度的话也不运动
                    else
                        _m_fCurSpeed -= moveDeceleration * Time.deltaTime;
                }
                else
                {
                    _m_vRealMoveDir = _m_vMoveDir;
                    if (moveAcceleration == 0f)
                        _m_fCurSpeed = moveSpeed;//没有加速度的速度就等于真实速度
                    else
                        _m_fCurSpeed += moveAcceleration * Time.deltaTime;
                }
            }
            // Keeps speed within 0..moveSpeed, so braking stops at zero and acceleration stops at
            // the limit.
            _m_fCurSpeed = Mathf.Clamp(_m_fCurSpeed, 0, moveSpeed);
            if (_m_fCurSpeed == 0) _m_vRealMoveDir = Vector3.zero;
            // A change between zero and non-zero speed raises onMoveStart or onMoveStop; onMoving
            // runs after every frame that moved.
            if (_m_fCurSpeed != 0)
            {
                if (_m_fLastSpeed == 0) onMoveStart();
                _m_vPos += _m_vRealMoveDir * _m_fCurSpeed * Time.deltaTime;
                onMoving();
            }
            else
            {
                if (_m_fLastSpeed != 0) onMoveStop();
            }
            // Moving toward negative x targets +10 roll and -4.5 head yaw, positive x the mirror
            // image, and pure z or no movement targets zero.
            if (_m_vRealMoveDir.x < 0)
            {
                _m_fTargetMoveRotation = _m_fMoveRotationMax;
                _m_fTargetMoveHeadRotation = -_m_fMoveHeadRotationMax;
            }
            else if (_m_vRealMoveDir.x > 0)
            {
                _m_fTargetMoveRotation = -_m_fMoveRotationMax;
                _m_fTargetMoveHeadRotation = _m_fMoveHeadRotationMax;
            }
            else
            {
                _m_fTargetMoveRotation = 0;
                _m_fTargetMoveHeadRotation = 0;
            }
            // Example: with 0.07 s of frame time, two 0.03 s steps run and 0.01 s carries over to
            // the next frame.
            _m_fMoveRotationFixedUpdateTime += Time.deltaTime;
            while (_m_fMoveRotationFixedUpdateTime > _m_fMoveRotationFixedUpdateDeltaTime)
            {
                _m_fMoveRotationFixedUpdateTime -= _m_fMoveRotationFixedUpdateDeltaTime;
                _fixUpdateForMoveRotation();
            }
            onUpdate();
        }
        /// <summary>
        /// Calls onDiscard first, while subclass and loader references are still set, then clears
        /// movement, animator state, tilt and the limit rect; animation speed becomes 0 here rather
        /// than its initial 1.
        /// </summary>
        public void discard()
        {
            onDiscard();
            _m_vMoveDir = Vector3.zero;
            _m_fCurSpeed = 0;
            _m_bIsMoveToTargetPosModel = false;
            _m_aOnArriveTargetPos = null;
            _m_transRootNode = null;

            _m_aAnimator = null;
            _m_fCurAnimSpeed = 0;
            _m_sCurTrigger = string.Empty;
            _m_transRotationMove = null;
            _m_fCurMoveRotation = _m_fCurMoveHeadRotation = _m_fTargetMoveRotation = _m_fTargetMoveHeadRotation = 0;
            _m_rectPosRange = new Rect(0, 0, 0, 0);
        }
        private void _fixUpdateForMoveRotation()
        {
            // Each step covers 16% of the remaining gap: from 0 toward -10 the roll goes to -1.6,
            // then -2.944, approaching the target step by step.
            _m_fCurMoveRotation = Mathf.Lerp(_m_fCurMoveRotation, _m_fTargetMoveRotation, 0.16f);
            _m_fCurMoveHeadRotation = Mathf.Lerp(_m_fCurMoveHeadRotation, _m_fTargetMoveHeadRotation, 0.16f);
            // With no tilt transform set the values still ease, so a later useRotationWhenMove
            // starts from them.
            if (_m_transRotationMove != null) _m_transRotationMove.localRotation = Quaternion.Euler(0f, _m_fCurMoveHeadRotation, _m_fCurMoveRotation);
        }
        #endregion
        #region 继承可重写函数
        /// <summary>
        /// Hooks called from update and discard; the base versions do nothing.
        /// </summary>
        protected virtual void onUpdate() { }
        protected virtual void onMoving() { }
        protected virtual void onMoveStart() { }
        protected virtual void onMoveStop() { }
        protected virtual void onDiscard() { }
        #endregion
    }
}
