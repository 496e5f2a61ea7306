/*
 * Runs one fruit in a fruit-cutting UI and plays its cut effect. setData binds a fruit record, a
 * fly parent and a list of fly targets, and _refreshWnd shows the uncut view and picks this
 * fruit's fly target and cut range from its id. When onBeCollider reports a hit, it plays an
 * effect, clears the record and shows the cut view. Once the effect's animation stops, which is
 * polled every frame, two half-icons taken from the effect tween to the target. When both land, or
 * max_fly_Time passes, onFruitFlyEnd fires with the fruit's item id. _m_iFlyEndCount and
 * _m_bBeginFly together track how far the flight has got, and the hide, reset and discard hooks
 * force both to the finished state.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;
using DG.Tweening;
using FENTEDOR;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Reads its references and tuning from named properties of the wrapped GUIMonoSkin, so they
    /// are only valid after _onWndInitDone.
    /// </summary>
    public class GGUIWndFruit : NPGGUISubWndCustom
    {
        public Image fruitIcon;
        public RectTransform fruitTransform;
        public Animation animation;
        public GameObject notBeCutShowGo;
        public GameObject beCutShowGo;
        public GameObject sfx_parent;
        public Image fruitShadeIcon;


        /// <summary>
        /// Flight time of each half is its distance to the target divided by fly_speed, capped at
        /// max_fly_Time. Example: 600 units at speed 400 gives 1.5 s, and with max_fly_Time 1 it
        /// flies in 1 s. max_fly_Time is also the delay of the forced finish in _onPlayFly.
        /// </summary>
        public float fly_speed;
        /// <summary>
        /// fruitCutRange1 to fruitCutRange6 are chosen by fruit id 1 to 6 in _refreshWnd.
        /// </summary>
        public float fruitCutRange1;
        public float fruitCutRange2;
        public float fruitCutRange3;
        public float fruitCutRange4;
        public float fruitCutRange5;
        public float fruitCutRange6;
        public float max_fly_Time;
        public string fruitCutAniName;

        /// <summary>
        /// Keeps its previous value when the fruit id is outside 1..6, because the switch in
        /// _refreshWnd has no default.
        /// </summary>
        public float fruitCutRange
        {
            get { return _m_fFruitCutRange; }
        }

        /// <summary>
        /// True in three cases: a cut has started and both halves are counted; no cut has started
        /// and the count is zero or below; or there is no record and no cut has started. A freshly
        /// set, uncut fruit (count 0, _m_bBeginFly false) therefore also reports true.
        /// </summary>
        public bool fruitFlyEnd
        {
            get
            {
                return (_m_iFlyEndCount >= 2 && _m_bBeginFly)
                       || (_m_iFlyEndCount <= 0 && _m_bBeginFly == false)
                       || (_m_rFruitInfoRefObj == null && _m_bBeginFly == false);
            }
        }

        /// <summary>
        /// True once the record has been cleared by a hit, or a cut flight has begun.
        /// </summary>
        public bool fruitBeCut
        {
            get { return _m_rFruitInfoRefObj == null || _m_bBeginFly; }
        }

        private GuiWndSprite _m_wFruitIconWnd;
        private GuiWndSprite _m_wFruitShadeIconWnd;
        private UISfxObj _m_sfxOb;
        private NPMonoTaskFrameCall _m_tAnimationTask;
        private Action _m_aOnAnimationPlayEnd;
        private GeneralFruitsInfoRefObj _m_rFruitInfoRefObj;
        private RectTransform _m_tFruitFlParent;
        private List<Transform> _m_lAllTargetTransform;
        private long _m_lFlyFruitCommonItemId;
        private float _m_fFruitCutRange;
        private Transform _m_tFruitFlyTarget;
        private Transform _m_tFruitLeftIcon;
        private Transform _m_tFruitRightIcon;
        private TweenContainer _m_tweenContainer;
        private Animation _m_animation;
        /// <summary>
        /// Each landed half adds one. The value 2 means the flight is finished, and other paths set
        /// it to 2 directly to end the flight early.
        /// </summary>
        private int _m_iFlyEndCount = 0;


        private bool _m_bBeginFly = false;

        /// <summary>
        /// Receives the common item id that was captured when the fruit was hit.
        /// </summary>
        public Action<long> onFruitFlyEnd;

        public GGUIWndFruit(GUIMonoSkin _wnd):base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
        }

        /// <summary>
        /// If a cut is in flight, the count is forced to 2 and the pending animation callback is
        /// dropped without being called, so _onPlayFly is not started for a hidden fruit.
        /// </summary>
        protected override void _onHideWnd()
        {
            _m_wFruitIconWnd?.hideWnd();
            _m_wFruitShadeIconWnd?.hideWnd();
            _m_tweenContainer?.killAllDoTween();
            _discardSfx();
            _m_tFruitRightIcon = null;
            _m_tFruitLeftIcon = null;
            if (_m_bBeginFly)
            {
                _m_iFlyEndCount = 2;
                _discardCheckAniEndTask(false);
            }
        }

        /// <summary>
        /// Matches _onHideWnd, but releases the icon textures instead of hiding the icons.
        /// </summary>
        protected override void _onReset()
        {
            _m_wFruitIconWnd?.discardTexture();
            _m_wFruitShadeIconWnd?.discardTexture();
            _discardSfx();
            _m_tFruitRightIcon = null;
            _m_tFruitLeftIcon = null;
            if (_m_bBeginFly)
            {
                _m_iFlyEndCount = 2;
                _discardCheckAniEndTask(false);
            }
        }

        /// <summary>
        /// Sets the count to 2 and _m_bBeginFly to true, so fruitFlyEnd and fruitBeCut both read
        /// true afterwards. It also clears onFruitFlyEnd before the game object is released.
        /// </summary>
        protected override void _onDiscard()
        {
            _m_wFruitIconWnd?.discard();
            _m_wFruitIconWnd = null;
            _m_wFruitShadeIconWnd?.discard();
            _m_wFruitShadeIconWnd = null;
            _discardCheckAniEndTask(false);
            _m_iFlyEndCount = 2;
            _m_bBeginFly = true;
            onFruitFlyEnd = null;
            _discardSfx();
           
            HofixCommon.releaseGameObj(base.getGameObj());
        }

        /// <summary>
        /// The sprite wrappers are created only when their images exist. _refreshWnd still calls
        /// hideWnd on both wrappers without a null check when the record is null.
        /// </summary>
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            fruitIcon = wnd.GetSingleProperty("fruitIcon")as Image;
            fruitTransform = wnd.GetSingleProperty("fruitTransform")as RectTransform;
            animation = wnd.GetSingleProperty("animation")as Animation;
            notBeCutShowGo = wnd.GetSingleProperty("notBeCutShowGo")as GameObject;
            beCutShowGo = wnd.GetSingleProperty("beCutShowGo") as GameObject;
            sfx_parent = wnd.GetSingleProperty("sfx_parent") as GameObject;
            fruitShadeIcon = wnd.GetSingleProperty("fruitShadeIcon") as Image;

            fly_speed = wnd.GetSingleFloatProperty("fly_speed");
            fruitCutRange1 = wnd.GetSingleFloatProperty("fruitCutRange1");
            fruitCutRange2 = wnd.GetSingleFloatProperty("fruitCutRange2");
            fruitCutRange3 = wnd.GetSingleFloatProperty("fruitCutRange3");
            fruitCutRange4 = wnd.GetSingleFloatProperty("fruitCutRange4");
            fruitCutRange5 = wnd.GetSingleFloatProperty("fruitCutRange5");
            fruitCutRange6 = wnd.GetSingleFloatProperty("fruitCutRange6");
            max_fly_Time = wnd.GetSingleFloatProperty("max_fly_Time");
            fruitCutAniName = wnd.GetSingleStringProperty("fruitCutAniName");
            
            if (fruitIcon != null)
            {
                _m_wFruitIconWnd = new GuiWndSprite(fruitIcon);
            }

            if (fruitShadeIcon !=null)
            {
                _m_wFruitShadeIconWnd = new GuiWndSprite(fruitShadeIcon);
            }

            // This rotation is what setRotaton restores later.
            _m_startRotaton = go.transform.rotation;
            _m_tweenContainer = new TweenContainer();

            _m_iFlyEndCount = 0;
            _m_bBeginFly = false;

        }

        /// <summary>
        /// The list must hold exactly one transform for each row of generalFruitsInfoCore.refList,
        /// in id order. Passing a null fruit shows the cut view.
        /// </summary>
        public void setData(GeneralFruitsInfoRefObj _fruitsInfo,RectTransform _flyParent,List<Transform> _flyTransformList)
        {
            _m_rFruitInfoRefObj = _fruitsInfo;
            _m_tFruitFlParent = _flyParent;
            _m_lAllTargetTransform = _flyTransformList;
            _refreshWnd();
        }

        private void _refreshWnd()
        {
            // A null record means the fruit is already cut: the cut view is shown and both icons
            // are hidden.
            if (_m_rFruitInfoRefObj == null)
            {
                ALUGUICommon.setGameObjEnable(beCutShowGo,true);
                ALUGUICommon.setGameObjEnable(notBeCutShowGo,false);
                _m_wFruitIconWnd.hideWnd();
                _m_wFruitShadeIconWnd.hideWnd();
                return;
            }
            _m_iFlyEndCount = 0;
            _m_bBeginFly = false;
            ALUGUICommon.setGameObjEnable(beCutShowGo,false);
            ALUGUICommon.setGameObjEnable(notBeCutShowGo,true);
           
            // On a count mismatch, the error is logged and the method returns before the target,
            // cut range and icons are set, leaving the uncut view with no icon.
            if (_m_lAllTargetTransform == null
                || _m_lAllTargetTransform.Count !=
                HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.refList.Count)
            {
                Debug.LogError("水果游戏页面：win_activity_festival_gather_cut_fruit_game中配置飞行位置数量错误");
                return;
            }

            //初始化 飞行目的位置
            if (_m_rFruitInfoRefObj.id > 0 && _m_rFruitInfoRefObj.id <= _m_lAllTargetTransform.Count)
            {
                // Ids are 1-based: id 3 selects list index 2.
                _m_tFruitFlyTarget = _m_lAllTargetTransform[(int)_m_rFruitInfoRefObj.id - 1];
            }

            //初始化 切割范围
            switch (_m_rFruitInfoRefObj.id)
            {
                case 1:
                    _m_fFruitCutRange = fruitCutRange1;
                    break;
                case 2:
                    _m_fFruitCutRange = fruitCutRange2;
                    break;
                case 3:
                    _m_fFruitCutRange = fruitCutRange3;
                    break;
                case 4:
                    _m_fFruitCutRange = fruitCutRange4;
                    break;
                case 5:
                    _m_fFruitCutRange = fruitCutRange5;
                    break;
                case 6:
                    _m_fFruitCutRange = fruitCutRange6;
                    break;
            }

            if (_m_wFruitIconWnd != null)
            {
                _m_wFruitIconWnd.showWnd();
                var _iconSprite = _m_rFruitInfoRefObj.spt_icon;
                // A missing sprite returns from the whole method, so the shade icon block below is
                // also skipped.
                if (_iconSprite == null)
                {
                    return;
                }
                _m_wFruitIconWnd.setTexture(_iconSprite);
            }

            if (_m_wFruitShadeIconWnd != null)
            {
                _m_wFruitShadeIconWnd.showWnd();
                var _iconSprite = _m_rFruitInfoRefObj.spt_icon;
                if (_iconSprite == null)
                {
                    return;
                }
                _m_wFruitShadeIconWnd.setTexture(_iconSprite);
            }
            
        }


        /// <summary>
        /// Does nothing without a record or a common_item, so a second hit after the record is
        /// cleared is ignored. The item id is saved before the record is cleared, because
        /// onFruitFlyEnd reports it later.
        /// </summary>
        public void onBeCollider()
        {
            if (_m_rFruitInfoRefObj == null || _m_rFruitInfoRefObj.common_item==null)
            {
                return;
            }
            _playSfx(_m_rFruitInfoRefObj.sfx_id);
            _m_lFlyFruitCommonItemId = _m_rFruitInfoRefObj.common_item.itemId;
            _m_rFruitInfoRefObj = null;
            _refreshWnd();
        }

        /// <summary>
        /// Starts the cut. It drops any earlier effect, resets the count and marks the flight as
        /// begun before the effect loads.
        /// </summary>
        private void _playSfx(long _sfxId)
        {
            _discardSfx();
            _m_iFlyEndCount = 0;
            _m_bBeginFly = true;
            if (_sfxId > 0 && sfx_parent!=null)
            {
                UISfxMgr.instance.playUISfx(_sfxId, sfx_parent.transform ,delegate(UISfxObj _uiSfxObj)
                {
                    // If the effect fails to load, the fruit is marked finished (count 2) without
                    // starting a flight or calling onFruitFlyEnd.
                    if (_uiSfxObj == null)
                    {
                        _m_iFlyEndCount = 2;
                        _m_bBeginFly = true;
                        return;
                    }
                    _m_sfxOb = _uiSfxObj;
                    // The two half transforms and the animation to wait on come from the loaded
                    // effect, so they are only set on this path.
                    var _guiMonoSkin = _m_sfxOb.sfxMono.gameObject.GetComponent<GUIMonoSkin>();
                    if (_guiMonoSkin!=null)
                    {
                        _m_tFruitLeftIcon = _guiMonoSkin.GetSingleProperty("fruitLeftIconTrainsform")as Transform;
                        _m_tFruitRightIcon = _guiMonoSkin.GetSingleProperty("fruitRightIconTrainsform") as Transform;
                        _m_animation = _m_sfxOb.sfxMono.gameObject.GetComponent<Animation>();
                    }
                    _initCheckAniEndTask(delegate
                    {
                        _onPlayFly(_onFlyEnd);
                    });
                });
                
            }
            else
            {
                // With no effect id or parent, the frame check starts at once. Unless the half
                // transforms are still set from an earlier effect, _onPlayFly then ends
                // immediately through its early-finish branch.
                _initCheckAniEndTask(()=>_onPlayFly(_onFlyEnd));
            }
            // Moves the fruit under the fly parent given to setData as soon as the cut starts,
            // whether or not the effect has loaded.
            setParent(_m_tFruitFlParent);
        }

        private void _discardSfx()
        {
            _m_sfxOb?.discard();
            _m_sfxOb = null;
        }


        /// <summary>
        /// If a half, the target or an unfinished count is missing, the flight ends at once: the
        /// count is set to 2 and _doneAction runs, so _onFlyEnd fires the event. Otherwise each
        /// half tweens on its own, and each completion adds to the count, hides that half and calls
        /// _doneAction. Only the second landing reaches count 2.
        /// </summary>
        private void _onPlayFly(Action _doneAction = null)
        {
            if (_m_tFruitLeftIcon == null || _m_tFruitRightIcon == null ||
                _m_tFruitFlyTarget == null || _m_iFlyEndCount >= 2)
            {
                _m_iFlyEndCount = 2;
                _m_bBeginFly = true;
                _doneAction?.Invoke();
                return;
            }
            
            float _fTime = Vector3.Distance(_m_tFruitLeftIcon.position,_m_tFruitFlyTarget.transform.position) / fly_speed;
            _m_tweenContainer?.regDoTween(_m_tFruitLeftIcon.DOMove(_m_tFruitFlyTarget.transform.position, _fTime < max_fly_Time ? _fTime : max_fly_Time).OnComplete(delegate
                {
                    _m_iFlyEndCount++;
                    if (_m_tFruitRightIcon==null)
                    {
                        return;
                    }
                    ALUGUICommon.setGameObjEnable(_m_tFruitLeftIcon.gameObject,false);
                    _doneAction?.Invoke();
                })
            );
            _fTime = Vector3.Distance(_m_tFruitRightIcon.position,_m_tFruitFlyTarget.transform.position) / fly_speed;
            _m_tweenContainer?.regDoTween(_m_tFruitRightIcon.DOMove(_m_tFruitFlyTarget.transform.position, _fTime < max_fly_Time ? _fTime : max_fly_Time).OnComplete(delegate
                {
                    _m_iFlyEndCount++;
                    if (_m_tFruitRightIcon==null)
                    {
                        return;
                    }
                    ALUGUICommon.setGameObjEnable(_m_tFruitRightIcon.gameObject,false);
                    _doneAction?.Invoke();
                })
            );
            // After max_fly_Time, fewer than two landings forces the finish: tweens are killed,
            // the effect is dropped and onFruitFlyEnd fires. When both halves land in time, this
            // check does nothing.
            MGTask.doInUpdate(delegate
            {
                if (_m_iFlyEndCount < 2)
                {
                    _m_iFlyEndCount = 2;
                    _m_tweenContainer?.killAllDoTween();
                    _discardSfx();
                    onFruitFlyEnd?.Invoke(_m_lFlyFruitCommonItemId);
                }
            }, max_fly_Time);
        }

        /// <summary>
        /// Fires the end event only at count 2, so the first landed half does not end the flight.
        /// </summary>
        private void _onFlyEnd()
        {
            if (_m_iFlyEndCount >= 2)
            {
                _m_tweenContainer?.killAllDoTween();
                _discardSfx();
                onFruitFlyEnd?.Invoke(_m_lFlyFruitCommonItemId);
            }
        }


        /// <summary>
        /// The stored callback runs only when asked for, and it is cleared in either case so it
        /// cannot run twice through this method.
        /// </summary>
        private void _discardCheckAniEndTask(bool _needCallBack)
        {
            if (_m_aOnAnimationPlayEnd !=null & _needCallBack)
            {
                _m_aOnAnimationPlayEnd.Invoke();
            }
            _m_aOnAnimationPlayEnd = null;
            _m_tAnimationTask?.discard();
            _m_tAnimationTask = null;
        }

        /// <summary>
        /// Discards any pending check first, so only the latest callback can fire.
        /// </summary>
        private void _initCheckAniEndTask(Action _onPlayEnd)
        {
            _discardCheckAniEndTask(false);
            _m_aOnAnimationPlayEnd = _onPlayEnd;
            _m_tAnimationTask = NPMonoTaskFrameCall.makeFrameTask(_checkAniEnd);
        }

        /// <summary>
        /// Polled every frame. A missing animation counts as ended, so the flight starts on the
        /// first poll.
        /// </summary>
        private void _checkAniEnd()
        {
            if (_m_animation == null || _m_animation.isPlaying == false)
            {
                _discardCheckAniEndTask(true);
            }
        }

        /// <summary>
        /// Reparents only when the parent actually differs.
        /// </summary>
        public void setParent(RectTransform _parent)
        {
            if (wnd.transform.parent != _parent)
            {
                wnd.transform.SetParent(_parent);
            }
        }


        public Vector3 preFrameFruitPosition;

        private Quaternion _m_startRotaton;

        /// <summary>
        /// Restores the rotation saved in _onWndInitDone.
        /// </summary>
        public void setRotaton()
        {
            wnd.transform.rotation = _m_startRotaton;
        }
    }
}
