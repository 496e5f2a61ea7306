/*
 * A knife sub-window that plays a launch animation, a sound and an effect. While the knife flies,
 * it calls OnKnifeFly with its transform on every frame so a listener can test hits. knifeLaunch
 * starts a per-frame task that ends when the animation stops or the knife rises above a given y.
 * At that point it runs the launch callback, rewinds the cut animation, plays the normal animation
 * and stops the sound and effect, unless the callback has already started a new launch. Hide,
 * discard and forceStopKnife tear down the same task and effect without running the callback.
 */
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using UnityEngine;
namespace FENTEDOR.Hotfix
{
    public class GGUIWndknife : NPGGUIPrefabSubWndCustom
    {
        public Animation animation;
        public Image knifeImage;
        public GameObject pos_sfx;
        public int audio_knifeFly;
        public int sfx_knifeFlyId;
        public float knifeCutRange;
        public float cutRangeScale;
        public string fruitCutAniName;
        public string normalAnimation;
        public Action<Transform> OnKnifeFly;

        private GeneralFruitsKnifeInfoRefObj _m_rKnifeInfoRefObj;
        public GeneralFruitsKnifeInfoRefObj KnifeInfoRefObj
        {
            get
            {
                return _m_rKnifeInfoRefObj;
            }
        }

        public bool knifeFlying
        {
            get
            {
                return _m_bKnifeFlying;
            }
        }

        private int _m_ifruitNum = 0;

        /// <summary>
        /// Handle of the knife-fly sound clip, kept so it can be stopped on hide or when the flight
        /// ends.
        /// </summary>
        private long _m_lAudioKnifeFly = 0;

        #region construct

        public GGUIWndknife(string _monoAssetPath, string _monoObjName,
            Transform _parent)
            : base(_monoAssetPath, _monoObjName, _parent)
        {
        }

        protected override void _onShowWndMG()
        {
            //显示时恢复刀的透明度
            if (this.knifeImage != null)
            {
                Color _color = this.knifeImage.color;
                _color.a = 1.0f;
                this.knifeImage.color = _color;
            }
            _m_bKnifeFlying = false;
        }

        protected override void _onHideWnd()
        {
            // Clears OnKnifeFly so a hidden knife stops reporting positions; listeners must
            // subscribe again after the next show.
            OnKnifeFly = null;
            if (PlayerAudioMgr.instance.isAudioPlaying(_m_lAudioKnifeFly))
            {

                PlayerAudioMgr.instance.stopClip(_m_lAudioKnifeFly);
            }
            // Samples the cut animation at time zero and then disables its state, which leaves the
            // knife posed at the start of that clip.
            AnimationState state = this.animation[fruitCutAniName];
            if (state != null)
            {
                state.enabled = true;
                state.weight = 1.0f;
                state.normalizedTime = 0.0f;
                this.animation.Sample();
                state.enabled = false;
                state.weight = 0.0f;
            }
            _discardTask();
            _discardSfx();
            _m_bKnifeFlying = false;
        }

        protected override void _onReset()
        {
            OnKnifeFly = null;
            _m_bKnifeFlying = false;
        }

        protected override void _onDiscard()
        {
            OnKnifeFly = null;
            _discardTask();
            _discardSfx();
            _m_bKnifeFlying = false;
        }

        #endregion construct

        #region self func

        /// <summary>
        /// Reads all knife settings from the window's properties when init completes and clears any
        /// earlier OnKnifeFly listener.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.animation = this.wnd.GetSingleProperty("animation") as Animation;
            this.knifeImage = this.wnd.GetSingleProperty("knifeImage") as Image;
            this.pos_sfx = this.wnd.GetSingleProperty("pos_sfx") as GameObject;
            this.audio_knifeFly = this.wnd.GetSingleIntProperty("audio_knifeFly");
            this.sfx_knifeFlyId = this.wnd.GetSingleIntProperty("sfx_knifeFlyId");
            this.knifeCutRange = this.wnd.GetSingleFloatProperty("knifeCutRange");
            this.cutRangeScale = this.wnd.GetSingleFloatProperty("cutRangeScale");
            this.fruitCutAniName = this.wnd.GetSingleStringProperty("fruitCutAniName");
            this.normalAnimation = this.wnd.GetSingleStringProperty("normalAnimation");
            this.OnKnifeFly = null;
        }

        /// <summary>
        /// A null reference object is ignored and the previous knife data is kept.
        /// </summary>
        public void setData(GeneralFruitsKnifeInfoRefObj _refObj, int _ifruitNum)
        {
            if (_refObj == null)
            {
                return;
            }
            _m_rKnifeInfoRefObj = _refObj;
            _m_ifruitNum = _ifruitNum;
            _refreshWnd();
        }

        private void _refreshWnd()
        {
            
        }


        #endregion self func


        #region  切水果相关

        private bool _m_bKnifeFlying;

        /// <summary>
        /// 切水果刀发射起点和终点位置，要求perfromant动画播放期间刀位置缩放不变
        /// </summary>
        public void knifeLaunch(float _endPositionY, Action _action = null)
        {
            // The end y is compared each frame against the world y of this window's rect. The
            // optional _action runs once when the flight ends.
            this._m_vKnifeFlyEndPosY = _endPositionY;
            _playBeCutAni(fruitCutAniName, _action);
            // The effect must start after the animation, because _initTask discards the current
            // effect; starting it first would remove it at once.
            _playSfx(sfx_knifeFlyId);
            _m_bKnifeFlying = true;
        }

        /// <summary>
        /// 强制停止刀表演
        /// </summary>
        public void forceStopKnife()
        {
            // Disables the animation and drops the per-frame task without running the launch
            // callback.
            setAnimationEnabel(false);
            _discardTask(false);
            _discardSfx();
        }

        private void _discardSfx()
        {
            if(_m_sfxOb !=null)
                _m_sfxOb.discard();
            _m_sfxOb = null;
        }

        /// <summary>
        /// The effect object arrives through a callback and is stored only when it is non-null. The
        /// previous effect is discarded first, so only one is ever tracked.
        /// </summary>
        private void _playSfx(long _sfxId)
        {
            _discardSfx();
            if (_sfxId > 0 && pos_sfx != null)
            {
                UISfxMgr.instance.playUISfx(_sfxId, pos_sfx.transform, (UISfxObj _uiSfxObj) =>
                {
                    if (_uiSfxObj == null)
                    {
                        return;
                    }
                    _m_sfxOb = _uiSfxObj;
                });
            }
        }


        /// <summary>
        /// Without a window or an Animation, the callback runs at once and no per-frame task is
        /// created.
        /// </summary>
        private void _playBeCutAni(string _animationName, Action _onPlayEnd)
        {
            if (this.wnd == null || this.animation == null)
            {
                if (_onPlayEnd != null)
                {
                    _onPlayEnd();
                }
                return;
            }
            this.ForcePlay(fruitCutAniName, PlayMode.StopAll);
            // An audio id of 0 means no sound; otherwise the clip handle is kept so it can be
            // stopped later.
            if (audio_knifeFly != 0)
                _m_lAudioKnifeFly = PlayerAudioMgr.instance.playClip(audio_knifeFly);
            _initTask(_onPlayEnd);
        }

        private void _initTask(Action _onEndCallBack)
        {
            _discardTask();
            _m_aOnAnimationPlayEnd = _onEndCallBack;
            _m_tAnimationTask = NPMonoTaskFrameCall.makeFrameTask(_checkAnimationEnd);
        }

        /// <summary>
        /// When _needCallBack is true, the pending callback runs before being cleared. The current
        /// effect is discarded in either case.
        /// </summary>
        private void _discardTask(bool _needCallBack = false)
        {
            if (_m_aOnAnimationPlayEnd != null && _needCallBack)
            {
                _m_aOnAnimationPlayEnd();
            }
            this._m_aOnAnimationPlayEnd = null;
            if (this._m_tAnimationTask != null)
                this._m_tAnimationTask.discard();
            this._m_tAnimationTask = null;
            _discardSfx();
        }

        private NPMonoTaskFrameCall _m_tAnimationTask;

        private Action _m_aOnAnimationPlayEnd;

        private UISfxObj _m_sfxOb;

        private float _m_vKnifeFlyEndPosY;

        /// <summary>
        /// 检测动画结束
        /// </summary>
        private void _checkAnimationEnd()
        {
            // Losing the window or its Animation mid-flight ends the task and still runs the
            // callback.
            if (this.wnd == null || this.animation == null)
            {
                _discardTask(true);
                return;
            }
            //动画播放结束||刀飞过终点位置
            if (!this.animation.isPlaying || this.rectTransform.position.y > _m_vKnifeFlyEndPosY)
            {
                _m_bKnifeFlying = false;
                // The callback is copied before _discardTask clears it, so it runs after teardown.
                // If it calls knifeLaunch again, _m_bKnifeFlying becomes true and the reset below
                // is skipped, so the new launch is left alone.
                Action _onEnd = _m_aOnAnimationPlayEnd;
                _discardTask(false);
                if (_onEnd != null)
                {
                    _onEnd();
                }
                if (_m_bKnifeFlying)
                {
                    return;
                }
                AnimationState state = this.animation[fruitCutAniName];
                if (state != null)
                {
                    state.enabled = true;
                    state.weight = 1.0f;
                    state.normalizedTime = 0.0f;
                    this.animation.Sample();
                    state.enabled = false;
                    state.weight = 0.0f;
                }
                this.ForcePlay(normalAnimation, PlayMode.StopAll);
                if (PlayerAudioMgr.instance.isAudioPlaying(_m_lAudioKnifeFly))
                {
                    
                    PlayerAudioMgr.instance.stopClip(_m_lAudioKnifeFly);
                }
                _discardSfx();
            }
            else
            {
                if (OnKnifeFly != null)
                {
                    // Still flying, so the transform is reported on every frame for hit testing.
                    this.OnKnifeFly(this.go.transform);
                }
            }
        }
        #endregion 切水果相关

        #region 表演相关
        /// <summary>
        /// Reparents only when the parent actually differs.
        /// </summary>
        public void setParent(RectTransform _parent)
        {
            if (wnd.transform != null && wnd.transform.parent != _parent)
            {
                wnd.transform.SetParent(_parent);
            }
        }

        public void setPosition(Vector3 _pos)
        {
            if (wnd.transform != null)
            {
                wnd.transform.localPosition = _pos;
            }
        }

        public void setScale(Vector3 _scale)
        {
            if (wnd.transform != null)
            {
                wnd.transform.localScale = _scale;
            }
        }

        public void setRotation(float x, float y, float z)
        {
            if (wnd.transform != null)
            {
                wnd.transform.localRotation = Quaternion.Euler(x, y, z);
            }
        }

        public void setAnimationEnabel(bool _enable)
        {
            if (this.animation != null)
            {
                this.animation.enabled = _enable;
            }
        }

        /// <summary>
        /// Turning the Animation off and on before rewinding restarts the clip from its first frame
        /// even if it is already playing. An unknown clip name does nothing.
        /// </summary>
        public void ForcePlay(string _animName, PlayMode _playMode = PlayMode.StopAll)
        {
            if (this.animation == null || string.IsNullOrEmpty(_animName))
            {
                return;
            }

            AnimationState state = this.animation[_animName];
            if (state == null)
            {
                return;
            }
            this.setAnimationEnabel(false);
            this.setAnimationEnabel(true);
            state.normalizedTime = 0f;
            this.animation.Play(_animName, _playMode);
        }

        /// <summary>
        /// Poses the knife at a normalized time without leaving the state playing; for example, 0.5
        /// shows the middle of the clip.
        /// </summary>
        public void Sameple(string _animName, float _normalizeTime)
        {
            if (this.animation == null || string.IsNullOrEmpty(_animName))
            {
                return;
            }

            AnimationState state = this.animation[_animName];
            if (state == null)
            {
                return;
            }
            state.enabled = true;
            state.weight = 1.0f;
            state.normalizedTime = _normalizeTime;
            this.animation.Sample();
            state.enabled = false;
            state.weight = 0.0f;
        }
        #endregion 表演相关
    }
}
