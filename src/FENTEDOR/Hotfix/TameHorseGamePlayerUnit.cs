/*
 * Wraps the player's existing scene object as a unit that runs left and right along the track and
 * throws a lasso. The constructor finds child transforms by name, caches tuning values from
 * tameHorseGameCore, and registers root, rotation node, animator and position range with the base
 * class. Each frame, onUpdate swings the lasso direction tip back and forth and counts how long
 * the movable tip has been shown. throwLasso picks a left, middle or right throw from the tip's
 * angle. showMovableTip and hideMovableTip share a serial counter so that a late hide callback
 * cannot switch off a tip that was shown again.
 */
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 驯马游戏 玩家单位
    /// </summary>
    public class TameHorseGamePlayerUnit : TameHorseGameBaseUnit
    {
        #region 私有属性
        /// <summary> 套索方向提示 </summary>
        private Transform _m_transLassoDirTip;
        private GameObject _m_transLassoDirTipRoot;
        private Transform _m_transHandPoint;
        private GameObject _m_transMoveTip;
        private Animation _m_animMoveTipDisappear;
        private Transform _m_transPlayer;
        /// <summary> 赛道原点 </summary>
        private Vector3 _m_vOriginPos;
        /// <summary> 套索方向提示转圈的速度（角度/秒） </summary>
        private float _m_reffLassoDirTipSpeed;
        /// <summary> 套索方向提示转圈的角度范围 </summary>
        private float _m_reffLassoDirTipAngle;
        /// <summary> 套索方向提示转圈的角度范围的裁切 </summary>
        private float _m_reffLassoDirTipAngleClip;
        /// <summary> 奔跑状态参数 </summary>
        private string _m_refsRunningTrigger;
        /// <summary> 静止状态参数 </summary>
        private string _m_refsStandbyTrigger;
        /// <summary> 投掷套索-中 </summary>
        private string _m_refsThrowLassoMTrigger;
        /// <summary> 投掷套索-左 </summary>
        private string _m_refsThrowLassoLTrigger;
        /// <summary> 投掷套索-右 </summary>
        private string _m_refsThrowLassoRTrigger;
        /// <summary> 玩家只能在赛道上左右移动，因此与赛道原点有一个最大偏移距离，这个就是单边的距离 </summary>
        private float _m_reffHalfPosRange;
        /// <summary> 投掷套索动画的等待时间 </summary>
        private float _m_reffThrowAnimWait;
        /// <summary> 提示可移动的动画长度 </summary>
        private float _m_reffMoveTipTime;
        /// <summary> 当前套索方向提示转圈的角度 </summary>
        private float _m_fCurLassoDirTipAngle;

        /// <summary> 是否正在展示移动提示？ </summary>
        private bool _m_bIsShowMoveTip;
        /// <summary>
        /// Seconds the movable tip has been visible; every showMovableTip resets it, so repeated
        /// calls keep the tip up.
        /// </summary>
        private float _m_fCurMoveTipTime;
        /// <summary>
        /// Bumped on every showMovableTip; a delayed hide callback compares it with the value it
        /// captured and does nothing if a show happened in between.
        /// </summary>
        private long _m_lMoveTipSerialize;
        #endregion
        #region 公开属性
        /// <summary> 套索方向 </summary>
        public float lassoDir => Mathf.DeltaAngle(0f, _m_transLassoDirTip.localRotation.eulerAngles.y);
        /// <summary> 套索的方向向量（前向） </summary>
        public Vector3 lassoForward => _m_transLassoDirTip.forward;
        /// <summary> 套索的位置 </summary>
        public Vector3 lassoPos => _m_transLassoDirTip.localPosition + _m_transPlayer.localPosition + _m_transLassoDirTipRoot.transform.localPosition;
        /// <summary> 手的位置 </summary>
        public Vector3 handPos => _m_transHandPoint.position;
        /// <summary> 赛道原点 </summary>
        public Vector3 originPos => _m_vOriginPos;
        #endregion
        #region 构造方法
        public TameHorseGamePlayerUnit(
            RecursiveGameObject _recursiveObj
            )
        {
            _m_reffLassoDirTipSpeed = HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_dir_tip_speed;
            _m_reffLassoDirTipAngle = HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_dir_tip_angle;
            _m_refsRunningTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.running_animator_trigger;
            _m_refsStandbyTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.standby_animator_trigger;
            _m_reffHalfPosRange = HotfixRefdataCoreMgr.instance.tameHorseGameCore.player_move_range / 2;
            _m_refsThrowLassoMTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.throw_lasso_M_trigger;
            _m_refsThrowLassoLTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.throw_lasso_L_trigger;
            _m_refsThrowLassoRTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.throw_lasso_R_trigger;
            _m_reffThrowAnimWait = HotfixRefdataCoreMgr.instance.tameHorseGameCore.throw_lasso_animation_time;
            _m_reffMoveTipTime = HotfixRefdataCoreMgr.instance.tameHorseGameCore.player_move_tip_time;

            // Splits the swing range into three equal sectors used by throwLasso, e.g. a 90 degree
            // range gives 30 degree sectors.
            _m_reffLassoDirTipAngleClip = _m_reffLassoDirTipAngle / 3;

            // lassoPos adds the local positions of Point, its root and this transform rather than
            // using a world position, so it matches the parent's space only while the player and
            // the tip root have no rotation or scale.
            _m_transPlayer = _recursiveObj.transform;
            // The root is toggled by setLassoDirTipShowState; its Point child is what onUpdate
            // rotates and what lassoDir and lassoForward read.
            _m_transLassoDirTipRoot = _recursiveObj["LassoTip"].gameObject;
            _m_transLassoDirTip = _recursiveObj["LassoTip"]["Point"].transform;
            _m_transHandPoint = _recursiveObj["actor_302_1"]["Hunting_01"]["Bip002 R Finger1"].transform;
            _m_transMoveTip = _recursiveObj["MovableTip"].gameObject;
            _m_animMoveTipDisappear = _m_transMoveTip.GetComponent<Animation>();
            // The track origin is the object's local position at construction, taken before any
            // movement.
            _m_vOriginPos = _recursiveObj.transform.localPosition;

            setPos(_recursiveObj.transform.localPosition);
            setMyRootNode(_recursiveObj.transform);
            useRotationWhenMove(_recursiveObj["actor_302_1"].transform);
            setMyAnimator(_recursiveObj.gameObject.GetComponentInChildren<Animator>());
            // Rect(x, y, width, height) limits the first axis to plus or minus half the move
            // range, e.g. player_move_range 6 gives -3 to 3, while the second axis starts at -999
            // and is effectively unbounded.
            setPosRange(new Rect(-_m_reffHalfPosRange, -999f, _m_reffHalfPosRange * 2, 100000000f));
        }
        #endregion
        #region 公开方法
        /// <summary>
        /// 奔跑
        /// </summary>
        public void setRunning()
        {
            setAnimatorTrigger(_m_refsRunningTrigger);
        }
        public void setStop()
        {
            setAnimatorTrigger(_m_refsStandbyTrigger);
        }
        public void throwLasso(float _lassoDir, System.Action _onThrowPoint)
        {
            //根据方向来选动画
            var _index = Mathf.FloorToInt((_lassoDir + _m_reffLassoDirTipAngle / 2) / _m_reffLassoDirTipAngleClip);
            // Shifts the angle by half the range and divides by the sector size, e.g. range 90:
            // -40 gives 5/30 = index 0 (left), 0 gives 45/30 = index 1 (middle), 40 gives 85/30 =
            // index 2 (right); any index other than 0 or 2 uses the middle trigger.
            if (_index == 0)
            {
                setAnimatorTrigger(_m_refsThrowLassoLTrigger);
            }
            else if (_index == 2)
            {
                setAnimatorTrigger(_m_refsThrowLassoRTrigger);
            }
            else
            {
                setAnimatorTrigger(_m_refsThrowLassoMTrigger);
            }
            // As with the minister, _onThrowPoint fires after the configured wait through MGTask
            // rather than from an animation event.
            MGTask.doInUpdate(() =>
            {
                _onThrowPoint?.Invoke();
            }, _m_reffThrowAnimWait, false);
        }
        /// <summary>
        /// 设置套索方向提示的显示状态
        /// </summary>
        public void setLassoDirTipShowState(bool _newState)
        {
            _m_transLassoDirTipRoot.SetActive(_newState);
        }
        /// <summary>
        /// 展示马匹可移动提示
        /// </summary>
        public void showMovableTip()
        {
            // 由于Animation.IsPlaying就是返回true的，所以不可以用这个方法判断动画是否正在播放
            _m_lMoveTipSerialize++;
            // A show while the tip is already visible only restarts the countdown that onUpdate
            // checks.
            if (_m_bIsShowMoveTip)
            {
                _m_fCurMoveTipTime = 0;
                return;
            }

            _m_bIsShowMoveTip = true;
            _m_fCurMoveTipTime = 0;
            ALPackage.ALUGUICommon.setGameObjEnable(_m_transMoveTip, true);

            //必须主动指定动画名称和播放时间，为防止修改，获取一下真正的动画名称
            if (_checkCanUseDefaultClip(_m_animMoveTipDisappear, out var _animationClip))
            {
                // Sampling at time 0 resets the tip to the disappear clip's first frame, undoing a
                // disappear animation that an earlier hide had started.
                _m_animMoveTipDisappear.Sample(_animationClip.name, 0);
            }
        }
        /// <summary>
        /// 隐藏马匹可移动提示
        /// </summary>
        public void hideMovableTip()
        {
            // Returning here when the tip is not shown means the serial capture and the delayed
            // disable happen at most once per show.
            if (!_m_bIsShowMoveTip)
            {
                return;
            }
            _m_bIsShowMoveTip = false;

            //必须主动指定动画名称和播放时间，为防止修改，获取一下真正的动画名称
            if (_checkCanUseDefaultClip(_m_animMoveTipDisappear, out var _animationClip))
            {
                var _length = _animationClip.length;
                _m_animMoveTipDisappear.ForcePlay(_animationClip.name, 0);
                // Captures the serial so the disable below is skipped if showMovableTip runs
                // within the clip length.
                var serialize = _m_lMoveTipSerialize;
                MGTask.doInUpdate(() =>
                {
                    if (serialize != _m_lMoveTipSerialize)
                    {
                        return;
                    }
                    ALPackage.ALUGUICommon.setGameObjEnable(_m_transMoveTip, false);
                }, _length, false);
            }
            else
            {
                // Without a usable clip, the tip is switched off at once.
                ALPackage.ALUGUICommon.setGameObjEnable(_m_transMoveTip, false);
            }
        }
        #endregion
        /// <summary>
        /// 每帧调用
        /// </summary>
        protected override void onUpdate()
        {
            // The accumulated angle grows without bound; PingPong folds it into [0, range] and
            // subtracting half centres it, e.g. range 90 and accumulated 112.5 give 67.5 - 45 =
            // 22.5 degrees. lassoDir reads the angle back through Mathf.DeltaAngle, which maps an
            // euler y of 337.5 to -22.5.
            _m_fCurLassoDirTipAngle += _m_reffLassoDirTipSpeed * Time.deltaTime;
            _m_transLassoDirTip.localRotation = Quaternion.Euler(
                new Vector3(
                    0,
                    Mathf.PingPong(_m_fCurLassoDirTipAngle, _m_reffLassoDirTipAngle) - _m_reffLassoDirTipAngle / 2,
                    0)
                );
            if (_m_bIsShowMoveTip)
            {
                _m_fCurMoveTipTime += Time.deltaTime;
                // Once the shown time passes player_move_tip_time, hideMovableTip clears the flag,
                // which stops this count.
                if (_m_fCurMoveTipTime > _m_reffMoveTipTime)
                {
                    hideMovableTip();
                }
            }
        }

        /// <summary>
        /// Returns false with a null clip when the Animation is missing; otherwise it reports
        /// whether the Animation's default clip is set.
        /// </summary>
        private bool _checkCanUseDefaultClip(Animation _anim, out AnimationClip _clip)
        {
            _clip = null;
            if (_anim == null)
            {
                return false;
            }
            _clip = _anim.clip;
            //可能会出现资源中clip丢失的情况
            return _clip != null;
        }

        /// <summary>
        /// Unlike the minister, the player always uses the configured motion values, read again on
        /// every call.
        /// </summary>
        protected override float getMoveSpeed()
        {
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.player_move_speed;
        }

        protected override float getMoveAcceleration()
        {
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.player_move_acceleration;
        }

        protected override float getMoveDeceleration()
        {
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.player_move_deceleration;
        }
    }
}
