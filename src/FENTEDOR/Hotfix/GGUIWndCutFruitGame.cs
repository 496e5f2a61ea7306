/*
 * Runs the fruit-cutting game window. It loads a plate window and per-knife windows from reference
 * data, lets the player rotate between knives, launches the centred knife at the plate, and
 * updates score, energy, fruit counts and a friend-ranking hint from server messages.
 * `_onWndInitDoneMG` runs first: it reads the bound properties, lays out the knife slots, builds
 * the sub-windows and binds buttons and the hit, remaining-fruit and new-plate messages.
 * `_onShowWnd` takes a copy of the plate info, creates the default knife and starts the energy
 * refresh task. `_onHideWndMG` tears down per-show state, and `_onDiscard` frees everything. Most
 * handlers share the plate snapshot `_m_iFruitPlateInfo`, the current knife id and the rotation
 * serial.
 */
using ALPackage;
using DG.Tweening;
using Hotfix.GS2GC.p207_FruitOp;
using FENTEDOR.CustomUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FENTEDOR.Hotfix;

namespace FENTEDOR.Hotfix
{
    public class GGUIWndCutFruitGame : NPGGUIWndCustom
    {
        public RectTransform fruitPlateTransform;
        /// <summary>
        /// 水果刀集中的控件
        /// </summary>
        public RectTransform knifePlateTransform;
        /// <summary>
        /// The centre, right and left slots are children of `knifePlateTransform`. At init they get
        /// local Z rotations of 0, -90 and +90, so rotating the plate by 90 degrees either way
        /// brings a side slot to the centre.
        /// </summary>
        public RectTransform knifeCenterTransform;
        public RectTransform knifeRightTransform;
        public RectTransform knifeLeftTransform;
        /// <summary>
        /// 左右切换按钮
        /// </summary>
        public GameObject btnLeftChgKnife;
        public GameObject btnRightChgKnife;
        /// <summary>
        /// 刀容器的transform
        /// </summary>
        public RectTransform normalKnifeParent;
        /// <summary>
        /// 发射水果刀按钮
        /// </summary>
        public GameObject btnKnifeLaunch;
        /// <summary>
        /// 刀飞到这个transform的时候结束
        /// </summary>
        public RectTransform knifeFlyOverTransform;
        public TextEx txtScore;
        public TextEx txtOneCutShow;
        public TextEx txtContinueCut;
        public Animation animationTxt;
        public TextEx txtKnifeCostEnergy;
        public TextEx txtEnergy;
        public TextEx txtTotelScore;
        public GUIMonoSkin fruitItemPrefab;
        public RectTransform fruitItemParent;
        /// <summary>
        /// 排行榜好友头像
        /// </summary>
        public GGUIMonoPlayerIcon friendIcon;
        public TextEx txtFriendName;
        public TextEx txtBehindFriendScore;
        /// <summary>
        /// 水果盘介绍界面
        /// </summary>
        public GUIMonoSkin plateInfoSubWin;
        public GameObject btnShowPlateInfo;
        public TextEx txtPlateLevel;
        /// <summary>
        /// 购买活力的按钮
        /// </summary>
        public GameObject btn_buyEnergy;
        public GameObject go_friendInfo;
        public Animation ani_cutRangeShow;
        public GameObject go_cutRange;
        public TextEx txt_noEnergyShow;
        public Image img_energy;
        public Animation ani_fruit_mod;
        //-------------------------------------------------------------------------------------
        public int defaultKnifeId = 0;
        public int audio_continueCutId = 0;
        public int audio_oneCutId = 0;
        /// <summary>
        /// Duration passed to the lerp task that rotates the knife plate and cross-fades two
        /// knives.
        /// </summary>
        public float knifeRotationTime = 0;
        public string txtOneCutShowAniName;
        public string txtContinueCutAniName;
        public string cutRangeShowAniName;
        public string ani_fruit_modName;
        /// <summary>
        /// Rebuilt when the plate id changes, when the plate reports a low frame, or when a new
        /// plate arrives.
        /// </summary>
        private GGUIWndFruitPlate _m_wFruitPlate = null;
        private GGUIWndknife[] _m_lKnifeWndList = null;
        private GUIFruitGameContainer _m_wFruitContainer = null;
        private GGUIWndPlayerIcon _m_wFriendIcon = null;
        private GUIWndSubCutFruitPlateInfo _m_wFruitPlateInfoSubWnd = null;
        private GuiWndSprite _m_wEnergyImg = null;
        /// <summary>
        /// Private copy of the component's plate info. It is only replaced on show, on a
        /// remaining-fruit update or on a new plate, so the window keeps its own view until then.
        /// </summary>
        private FruitPlateInfo _m_iFruitPlateInfo = null;
        /// <summary>
        /// Set by the plate's `onFrameLow` callback so that the next `_refreshFruitPlatWnd`
        /// discards and recreates the plate.
        /// </summary>
        private bool _m_bNeedReloadPlate = false;
        private List<GeneralFruitsKnifeInfoRefObj> _m_lAllKnifeList = null;
        /// <summary>
        /// Valid values run from 1 to `_m_lAllKnifeList.Count`, and this id also indexes
        /// `_m_lKnifeWndList`.
        /// </summary>
        private long _m_iNowKnifeId = 0;
        private long _m_lAudioContinueCutId = 0;
        private long _m_lAudioOneCutId = 0;
        private long _m_lAudioKnifeFlyId1 = 0;
        private long _m_lAudioKnifeFlyId2 = 0;

        //-------------------------------------------------------------
        //特技
        private List<Transform> _m_lFlyTargetList = null;
        /// <summary>
        /// Reused by index across refreshes so that only counts change after the first fill.
        /// </summary>
        private List<CommonItemData> _m_lCommonItemDataList = new List<CommonItemData>();
        /// <summary>
        /// Bumped on every knife switch, on launch during a rotation and on discard. The lerp task
        /// reads it back through a getter, so each bump makes the current value differ from the one
        /// the task started with.
        /// </summary>
        private long _m_lRotationOpSerialize = 0L;
        private GGUIWndknife _m_wNowKnife = null;
        private GGUIWndknife _m_wNextKnife = null;
        /// <summary>
        /// Working copies of each knife image colour. Only the alpha is changed during a
        /// cross-fade.
        /// </summary>
        private Color _m_cNowKnifeColor;
        private Color _m_cNextKnifeColor;
        /// <summary>
        /// True from the start of a rotation until `_onRotationEnd`. While it is set, switch clicks
        /// are only queued.
        /// </summary>
        private bool _m_bHasRotation = false;
        //left:-1 right:1
        private int _m_iNextOp = 0;
        /// <summary>
        /// A per-frame poll that waits for all fruit fly animations on the plate to finish, then
        /// runs `_m_aFruitFlyEndDone` once.
        /// </summary>
        private NPMonoTaskFrameCall _m_tFlyEndTask = null;
        private Action _m_aFruitFlyEndDone = null;
        private NPMonoTaskTimerAction _m_tCdRefreshTask = null;

        //-------------------------------------------------------------------------------------
        public GGUIWndCutFruitGame(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.Middle)
            : base(_monoAssetPath, _monoObjName, _layer)
        {

        }
        /// <summary>
        /// Aborts without a knife or plate if the default id is out of range. When
        /// `_m_lAllKnifeList` is null, the lifted `&gt;` comparison is false, so only
        /// `defaultKnifeId &lt;= 0` stops it. The plate snapshot must be set before
        /// `_creatKnifeWnd`, because that method needs its fruit count.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            if (defaultKnifeId <= 0 || defaultKnifeId > _m_lAllKnifeList?.Count)
            {
                return;
            }
            FruitPlateInfo fruitPlateInfo = ModelUtil.generalFruitComponent.getFruitPlateInfo();
            if (fruitPlateInfo == null)
            {
                return;
            }
            _m_iFruitPlateInfo = fruitPlateInfo.copy();
            _m_iNowKnifeId = defaultKnifeId;
            _creatKnifeWnd((int)_m_iNowKnifeId);
            _refreshCostEnergyTxt();
            _initCdRefreshTask();
            _playCutRangeAnimation();
            _refreshWnd();
            // The friend block stays hidden until the friend-score reply handled by
            // `_OnFriendScoreNotify_207_055` decides whether to show it.
            ALUGUICommon.setGameObjEnable(go_friendInfo, false);
            if (_m_wFriendIcon != null)
            {
                _m_wFriendIcon.hideWnd();
            }
            ALUGUICommon.setGameObjEnable(txtFriendName, false);
            ALUGUICommon.setGameObjEnable(txtBehindFriendScore, false);
            ModelUtil.generalFruitComponent.ReqFriendScore();
            if (_m_wFruitPlateInfoSubWnd != null)
            {
                _m_wFruitPlateInfoSubWnd.hideWnd();
            }
            // These two handlers are registered per show and removed in `_onHideWndMG`, unlike the
            // hit and plate messages, which stay bound from init until discard.
            ALMsgSys.RegisterMsg((int)EFruitOp2C.OnFriendScoreNotify, _OnFriendScoreNotify_207_055);
            ALMsgSys.RegisterMsgAct((int)EFruitOp2C.UpdateFruitBagMoneyNotify, _refreshWnd);
        }
        /// <summary>
        /// If a knife is still in flight, it reopens the rollback that launch closed and ends the
        /// launch on the plate. After that it hides every sub-window and stops tasks and audio.
        /// </summary>
        protected override void _onHideWndMG()
        {
            if (_m_wFruitPlate != null)
            {
                if (_getKnifeWndByIndex((int)_m_iNowKnifeId).knifeFlying)
                {
                    NPGUIQueueMgr.instance.OpenRollBack();
                    _m_wFruitPlate.launchKnifeEnd(_m_iNowKnifeId);
                }
                _m_wFruitPlate.hideWnd();
            }
            // The null-conditional length makes the loop skip entirely when the knife array was
            // never built.
            for (int i = 0; i < _m_lKnifeWndList?.Length; i++)
            {
                if (_m_lKnifeWndList[i] != null)
                {
                    _m_lKnifeWndList[i]?.hideWnd();
                }
            }
            if (_m_wFruitContainer != null)
            {
                _m_wFruitContainer.hideWnd();
            }
            if (_m_wFriendIcon != null)
            {
                _m_wFriendIcon.hideWnd();
            }
            if (_m_wFruitPlateInfoSubWnd != null)
            {
                _m_wFruitPlateInfoSubWnd.hideWnd();
            }
            if (_m_wEnergyImg != null)
            {
                _m_wEnergyImg.hideWnd();
            }
            _reSetAnimation();
            _discardRotationTask();
            // Passing true runs any pending fly-end callback now, such as the fruit counter
            // refresh or a plate swap, instead of dropping it.
            _discardFlyEndTask(true);
            _discardCdRefreshTask();
            _stopAllAudio();
            ALMsgSys.UnregisterMsg((int)EFruitOp2C.OnFriendScoreNotify, _OnFriendScoreNotify_207_055);
            ALMsgSys.UnregisterMsgAct((int)EFruitOp2C.UpdateFruitBagMoneyNotify, _refreshWnd);
        }
        /// <summary>
        /// Resets the sub-windows and releases the energy icon texture. It does not touch the knife
        /// windows or the fly-end and energy tasks.
        /// </summary>
        protected override void _onReset()
        {
            if (_m_wFruitContainer != null)
            {
                _m_wFruitContainer.resetWnd();
            }
            if (_m_wFriendIcon != null)
            {
                _m_wFriendIcon.resetWnd();
            }
            if (_m_wFruitPlateInfoSubWnd != null)
            {
                _m_wFruitPlateInfoSubWnd.resetWnd();
            }
            if (_m_wEnergyImg != null)
            {
                _m_wEnergyImg.discardTexture();
            }
            _reSetAnimation();
            _discardRotationTask();
        }
        /// <summary>
        /// Frees the plate, container, icon, info panel, energy sprite and every knife window. It
        /// then clears the rotation, fly-end and energy tasks, unbinds the buttons and removes the
        /// three message handlers bound in `_onWndInitDoneMG`.
        /// </summary>
        protected override void _onDiscard()
        {
            if (_m_wFruitPlate != null)
            {
                _m_wFruitPlate.discard();
            }
            _m_wFruitPlate = null;
            if (_m_wFruitContainer != null)
            {
                _m_wFruitContainer.discard();
            }
            _m_wFruitContainer = null;
            if (_m_wFriendIcon != null)
            {
                _m_wFriendIcon.discard();
            }
            _m_wFriendIcon = null;
            if (_m_wFruitPlateInfoSubWnd != null)
            {
                _m_wFruitPlateInfoSubWnd.discard();
            }
            _m_wFruitPlateInfoSubWnd = null;
            if (_m_wEnergyImg != null)
            {
                _m_wEnergyImg.discard();
            }
            _m_wEnergyImg = null;
            _discardKnifeList();
            _discardRotationTask();
            // Passing false means a pending fly-end callback is dropped, not run, while the window
            // is being destroyed.
            _discardFlyEndTask(false);
            _discardCdRefreshTask();
            ALUGUICommon.uncombineBtnClick(btnRightChgKnife, _onRightBtnClick);
            ALUGUICommon.uncombineBtnClick(btnLeftChgKnife, _onLeftBtnClick);
            ALUGUICommon.uncombineBtnClick(btnKnifeLaunch, _onKnifeLaunchBtnClick);
            ALUGUICommon.uncombineBtnClick(btnShowPlateInfo, _onPlateInfoShowClick);
            ALUGUICommon.uncombineBtnClick(btn_buyEnergy, _onBtnBuyEnergyClick);
            ALMsgSys.UnregisterMsg((int)EFruitOp2C.RetHitFruit, _RetHitFruit_207_002);
            ALMsgSys.UnregisterMsg((int)EFruitOp2C.UpdateReminFruit, _OnUpdateReaminFruit_207_053);
            ALMsgSys.UnregisterMsg((int)EFruitOp2C.NewFruitPlate, _OnNewFruitPlate_207_051);
        }
        /// <summary>
        /// Each public field is filled by name from the window's property set. A name with no
        /// matching property leaves the field null, or the default for int, float and string reads.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            {
                fruitPlateTransform = wnd.GetSingleProperty("fruitPlateTransform") as RectTransform;
                knifePlateTransform = wnd.GetSingleProperty("knifePlateTransform") as RectTransform;
                knifeCenterTransform = wnd.GetSingleProperty("knifeCenterTransform") as RectTransform;
                knifeRightTransform = wnd.GetSingleProperty("knifeRightTransform") as RectTransform;
                knifeLeftTransform = wnd.GetSingleProperty("knifeLeftTransform") as RectTransform;
                btnLeftChgKnife = wnd.GetSingleProperty("btnLeftChgKnife") as GameObject;
                btnRightChgKnife = wnd.GetSingleProperty("btnRightChgKnife") as GameObject;
                normalKnifeParent = wnd.GetSingleProperty("normalKnifeParent") as RectTransform;
                btnKnifeLaunch = wnd.GetSingleProperty("btnKnifeLaunch") as GameObject;
                knifeFlyOverTransform = wnd.GetSingleProperty("knifeFlyOverTransform") as RectTransform;
                txtScore = wnd.GetSingleProperty("txtScore") as TextEx;
                txtOneCutShow = wnd.GetSingleProperty("txtOneCutShow") as TextEx;
                txtContinueCut = wnd.GetSingleProperty("txtContinueCut") as TextEx;
                animationTxt = wnd.GetSingleProperty("animationTxt") as Animation;
                txtKnifeCostEnergy = wnd.GetSingleProperty("txtKnifeCostEnergy") as TextEx;
                txtEnergy = wnd.GetSingleProperty("txtEnergy") as TextEx;
                txtTotelScore = wnd.GetSingleProperty("txtTotelScore") as TextEx;
                fruitItemPrefab = wnd.GetSingleProperty("fruitItemPrefab") as GUIMonoSkin;
                fruitItemParent = wnd.GetSingleProperty("fruitItemParent") as RectTransform;
                friendIcon = wnd.GetSingleProperty("friendIcon") as GGUIMonoPlayerIcon;
                txtFriendName = wnd.GetSingleProperty("txtFriendName") as TextEx;
                txtBehindFriendScore = wnd.GetSingleProperty("txtBehindFriendScore") as TextEx;
                plateInfoSubWin = wnd.GetSingleProperty("plateInfoSubWin") as GUIMonoSkin;
                btnShowPlateInfo = wnd.GetSingleProperty("btnShowPlateInfo") as GameObject;
                txtPlateLevel = wnd.GetSingleProperty("txtPlateLevel") as TextEx;
                btn_buyEnergy = wnd.GetSingleProperty("btn_buyEnergy") as GameObject;
                go_friendInfo = wnd.GetSingleProperty("go_friendInfo") as GameObject;
                ani_cutRangeShow = wnd.GetSingleProperty("ani_cutRangeShow") as Animation;
                go_cutRange = wnd.GetSingleProperty("go_cutRange") as GameObject;
                txt_noEnergyShow = wnd.GetSingleProperty("txt_noEnergyShow") as TextEx;
                img_energy = wnd.GetSingleProperty("img_energy") as Image;
                ani_fruit_mod = wnd.GetSingleProperty("ani_fruit_mod") as Animation;
                defaultKnifeId = wnd.GetSingleIntProperty("defaultKnifeId");
                audio_continueCutId = wnd.GetSingleIntProperty("audio_continueCutId");
                audio_oneCutId = wnd.GetSingleIntProperty("audio_oneCutId");
                knifeRotationTime = wnd.GetSingleFloatProperty("knifeRotationTime");
                txtOneCutShowAniName = wnd.GetSingleStringProperty("txtOneCutShowAniName");
                txtContinueCutAniName = wnd.GetSingleStringProperty("txtContinueCutAniName");
                cutRangeShowAniName = wnd.GetSingleStringProperty("cutRangeShowAniName");
                ani_fruit_modName = wnd.GetSingleStringProperty("ani_fruit_modName");
            }
            // Clears any leftover rotation state before the knife slots are reset to their resting
            // angles.
            _discardRotationTask();
            if (knifePlateTransform != null)
            {
                // The knife plate and the normal knife parent are attached directly to the window
                // root at zero rotation. A rotation of the knife plate therefore never affects a
                // knife that is not in a slot.
                knifePlateTransform.SetParent(rectTransform);
                knifePlateTransform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            if (knifeCenterTransform != null)
            {
                if (knifeCenterTransform.parent != knifePlateTransform)
                {
                    knifeCenterTransform.SetParent(knifePlateTransform);
                }
                knifeCenterTransform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            if (knifeRightTransform != null)
            {
                if (knifeRightTransform.parent != knifePlateTransform)
                {
                    knifeRightTransform.SetParent(knifePlateTransform);
                }
                knifeRightTransform.localRotation = Quaternion.Euler(0, 0, -90);
            }
            if (knifeLeftTransform != null)
            {
                if (knifeLeftTransform.parent != knifePlateTransform)
                {
                    knifeLeftTransform.SetParent(knifePlateTransform);
                }
                knifeLeftTransform.localRotation = Quaternion.Euler(0, 0, 90);
            }
            if (normalKnifeParent != null)
            {
                normalKnifeParent.SetParent(rectTransform);
                normalKnifeParent.localRotation = Quaternion.Euler(0, 0, 0);
            }
            _initAniamtion();
            if (fruitItemPrefab != null)
            {
                _m_wFruitContainer = new GUIFruitGameContainer(
                                                                fruitItemPrefab,
                                                                fruitItemParent
                                                               );
            }
            // One fly target is requested per fruit reference entry, so `_m_lFlyTargetList[i]`
            // matches `fruitInfoList[i]`.
            List<GeneralFruitsInfoRefObj> fruitInfoList = HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.refList;
            _m_wFruitContainer.setShowData(fruitInfoList);
            if (_m_lFlyTargetList == null) { _m_lFlyTargetList = new List<Transform>(); }
            _m_lFlyTargetList.Clear();
            for (int i = 0; i < fruitInfoList.Count; i++)
            {
                _m_lFlyTargetList.Add(_m_wFruitContainer.getFlyTargetPos(fruitInfoList[i].common_item));
            }
            // The knife window array gets Count + 1 slots so knife ids 1 to Count can index it
            // directly. Slot 0 stays unused because `_creatKnifeWnd` rejects ids of 0 or below.
            _m_lAllKnifeList = HotfixRefdataCoreMgr.instance.generalFruitsKnifeInfoCore.refList;
            if (_m_lAllKnifeList != null)
            {
                _initKnifeWndList(_m_lAllKnifeList.Count + 1);
            }
            if (friendIcon != null)
            {
                _m_wFriendIcon = new GGUIWndPlayerIcon(friendIcon);
            }
            if (plateInfoSubWin != null)
            {
                _m_wFruitPlateInfoSubWnd = new GUIWndSubCutFruitPlateInfo(plateInfoSubWin);
            }
            if (img_energy != null)
            {
                _m_wEnergyImg = new GuiWndSprite(img_energy);
            }
            // Button clicks and the hit, remaining-fruit and new-plate messages are bound once
            // here and unbound only in `_onDiscard`.
            MGUtil.combineBtnClick(btnRightChgKnife, _onRightBtnClick);
            MGUtil.combineBtnClick(btnLeftChgKnife, _onLeftBtnClick);
            MGUtil.combineBtnClick(btnKnifeLaunch, _onKnifeLaunchBtnClick);
            MGUtil.combineBtnClick(btnShowPlateInfo, _onPlateInfoShowClick);
            MGUtil.combineBtnClick(btn_buyEnergy, _onBtnBuyEnergyClick);
            ALMsgSys.RegisterMsg((int)EFruitOp2C.RetHitFruit, _RetHitFruit_207_002);
            ALMsgSys.RegisterMsg((int)EFruitOp2C.UpdateReminFruit, _OnUpdateReaminFruit_207_053);
            ALMsgSys.RegisterMsg((int)EFruitOp2C.NewFruitPlate, _OnNewFruitPlate_207_051);
        }
        //-------------------------------------------------------------------------------------
        private void _refreshWnd()
        {
            _refreshFruitPlatWnd(true);
            _refreshTotleScoreTxt();
            _refreshFruitContainer();
        }
        /// <summary>
        /// Hides the launch button first. It comes back only when a plate finishes loading, or when
        /// an already loaded plate still has uncut fruit.
        /// </summary>
        private void _refreshFruitPlatWnd(bool _needRefreshFruitWnd)
        {
            if (_m_iFruitPlateInfo == null)
            {
                return;
            }
            ALUGUICommon.setGameObjEnable(btnKnifeLaunch, false);
            // Because `&&` binds tighter than `||`, a rebuild happens either when a plate exists
            // whose id differs from the snapshot's plate id, or whenever `_m_bNeedReloadPlate` is
            // set.
            if (_m_wFruitPlate != null && _m_iFruitPlateInfo != null && _m_iFruitPlateInfo.fruitsPlateRefObj != null && _m_wFruitPlate.nowPlateId != _m_iFruitPlateInfo.fruitsPlateRefObj.id || _m_bNeedReloadPlate)
            {
                if (_m_wFruitPlate != null)
                {
                    _m_wFruitPlate.discard();
                }
                _m_wFruitPlate = null;
                _m_bNeedReloadPlate = false;
            }
            // A missing or not-yet-loaded plate leads to a new plate window. Everything that needs
            // the loaded plate runs inside the load callback.
            if (_m_wFruitPlate == null || _m_wFruitPlate.isLoaded == false)
            {
                GeneralFruitsPlateRefObj generalFruitsPlateRefObj = _m_iFruitPlateInfo.fruitsPlateRefObj;
                if (generalFruitsPlateRefObj != null && generalFruitsPlateRefObj.asset_prefab != null)
                {
                    // Sampling and stopping holds the plate animation on its first frame while
                    // loading. The load callback then plays it from the start.
                    ani_fruit_mod.Sample(ani_fruit_modName);
                    ani_fruit_mod.Stop();
                    _m_wFruitPlate = new GGUIWndFruitPlate
                                            (
                                            generalFruitsPlateRefObj.asset_prefab.assetPath,
                                            generalFruitsPlateRefObj.asset_prefab.wndObjName,
                                            fruitPlateTransform,
                                            getGameObj()
                                            );
                    if (_m_wFruitPlate == null)
                    {
                        return;
                    }
                    _m_wFruitPlate.load(delegate ()
                    {
                        ALUGUICommon.setGameObjEnable(btnKnifeLaunch, true);
                        _m_wFruitPlate.showWnd();
                        _m_wFruitPlate.setFruitPlatData(_m_iFruitPlateInfo, rectTransform, _m_lFlyTargetList, _needRefreshFruitWnd);
                        _m_wFruitPlate.onFruitFlyEnd = delegate (long id)
                        {
                            if (_m_wFruitContainer != null)
                            {
                                _m_wFruitContainer.playFruitFlyEndAni(id);
                            }
                        };
                        // On a low-frame report, the plate re-enables the launch and switch
                        // buttons, marks itself for a rebuild on the next refresh and forcibly
                        // stops the current knife.
                        _m_wFruitPlate.onFrameLow = delegate ()
                        {
                            ALUGUICommon.setGameObjEnable(btnKnifeLaunch, true);
                            ALUGUICommon.setButtonEnable(btnLeftChgKnife, true);
                            ALUGUICommon.setButtonEnable(btnRightChgKnife, true);
                            _m_bNeedReloadPlate = true;
                            _forceStopKnife();
                        };
                        ani_fruit_mod.ForcePlay(ani_fruit_modName);
                    });
                }
            }
            else
            {
                // The launch button is only offered while at least one fruit on the plate is
                // uncut.
                if (!_m_iFruitPlateInfo.checkAllFruitCut())
                {
                    ALUGUICommon.setGameObjEnable(btnKnifeLaunch, true);
                }
                _m_wFruitPlate.showWnd();
                _m_wFruitPlate.setFruitPlatData(_m_iFruitPlateInfo, rectTransform, _m_lFlyTargetList, _needRefreshFruitWnd);
            }
            // The plate level label shows the translated name of the current stage.
            if (_m_iFruitPlateInfo.fruitsStageRefObj != null)
            {
                ALUGUICommon.setLabelTxt(txtPlateLevel, TextTranslate.instance.getLanguage(_m_iFruitPlateInfo.fruitsStageRefObj.name));
            }
        }
        /// <summary>
        /// Sorts the component's fruit list in place by fruit id, ascending, and maps it onto
        /// `_m_lCommonItemDataList` by position. The first pass appends an item per entry, and
        /// later passes only update counts. For example, fruits with ids 3, 1 and 2 end up at
        /// indices 0, 1 and 2 as ids 1, 2 and 3.
        /// </summary>
        private void _refreshFruitContainer()
        {
            if (_m_wFruitContainer == null)
            {
                return;
            }
            List<FruitInfo> generalFruitsMultipleRefObjList = ModelUtil.generalFruitComponent.fruitInfoList;
            generalFruitsMultipleRefObjList?.Sort(delegate (FruitInfo a, FruitInfo b ) {
                return a.fruitsInfo.id.CompareTo(b.fruitsInfo.id);//从小到大
            });
            if (_m_lCommonItemDataList == null) { _m_lCommonItemDataList = new List<CommonItemData>(); }
            // Entries that are null, or whose reference or common item is missing, are skipped
            // without adding anything.
            for (int i = 0; i < generalFruitsMultipleRefObjList.Count; i++)
            {
                if (generalFruitsMultipleRefObjList[i] != null)
                {
                    GeneralFruitsInfoRefObj _refObj = generalFruitsMultipleRefObjList[i].fruitsInfo;
                    if (_refObj != null && _refObj.common_item != null)
                    {
                        if (i >= _m_lCommonItemDataList.Count)
                        {
                            _m_lCommonItemDataList.Add(new CommonItemData(_refObj.common_item, generalFruitsMultipleRefObjList[i].num));
                        }
                        else
                        {
                            _m_lCommonItemDataList[i].setCount(generalFruitsMultipleRefObjList[i].num);
                        }
                    }
                }
            }
            _m_wFruitContainer.showWnd();
            _m_wFruitContainer.setShowData(_m_lCommonItemDataList);
        }
        //-------------------------------------------------------------------------------------

        /// <summary>
        /// 刀击中水果盘
        /// 同时移动
        /// </summary>
        /// <param name="_knifeTransform">刀的transform</param>
        private void _onKnifeFly(Transform _knifeTransform)
        {
            if (_m_wFruitPlate != null)
            {
                _m_wFruitPlate.onKnifeFly(_knifeTransform);
            }
        }
        /// <summary>
        /// Stops the knife at the current id, if its window exists. The plate's low-frame callback
        /// calls it.
        /// </summary>
        private void _forceStopKnife()
        {
            GGUIWndknife knifeWnd = _getKnifeWndByIndex((int)_m_iNowKnifeId);
            if (knifeWnd != null)
            {
                knifeWnd.forceStopKnife();
            }
        }
        /// <summary>
        /// Called when the launched knife finishes its flight. It re-enables knife switching and
        /// reopens the rollback closed at launch, then tells the plate which knife finished. The
        /// launch button itself is re-enabled by the hit reply.
        /// </summary>
        private void _onKnifeFlyEnd()
        {
            ALUGUICommon.setButtonEnable(btnLeftChgKnife, true);
            ALUGUICommon.setButtonEnable(btnRightChgKnife, true);
            NPGUIQueueMgr.instance.OpenRollBack();
            if (_m_wFruitPlate != null)
            {
                _m_wFruitPlate.launchKnifeEnd(_m_iNowKnifeId);
            }
        }
        //-------------------------------------------------------------------------------------
        private void _refreshCostEnergyTxt(GeneralFruitsKnifeInfoRefObj _refObj = null)
        {
            if (_refObj == null)
            {
                _refObj = HotfixRefdataCoreMgr.instance.generalFruitsKnifeInfoCore.getRef(_m_iNowKnifeId);
            }
            if (_refObj == null)
            {
                return;
            }
            ALUGUICommon.setLabelTxt(txtKnifeCostEnergy, _refObj.strength);
        }
        private void _refreshEnergyTxt(PlayerLazyCDInfo _cdInfo)
        {
            if (_cdInfo.lazyCdType == HotfixConst.FRUIT_ENERGY_LAZY)
            {
                long nowEnergy = _cdInfo.Count;
                long maxEnergy = _cdInfo.MaxCount;
                ALUGUICommon.setLabelTxt(txtEnergy, TextTranslate.instance.getLanguage("#1_festival_fruit_power", nowEnergy, maxEnergy));
            }
        }
        /// <summary>
        /// Polled by the energy task and called after hits and purchases. While a cooldown is
        /// running and the count is zero or less, it shows the no-energy text with the remaining
        /// time as h:m:s and the resource name, and hides the counter and icon. Otherwise it shows
        /// the counter as "count/max" with the icon.
        /// </summary>
        private void _refreshEnergyTxt()
        {
            PlayerLazyCDInfo _cdInfo = NPPlayer.instance.lazyCdComp.getLazyCDInfo(HotfixConst.FRUIT_ENERGY_LAZY, 0);
            PlayerLazyCDRefObj plazyObj = GRefdataCoreMgr.instance.lazyCdRefCore.getRef(HotfixConst.FRUIT_ENERGY_LAZY, true);
            if (_cdInfo != null && plazyObj != null)
            {
                if (_cdInfo.remainSec > 0 && _cdInfo.Count <= 0)
                {
                    ALUGUICommon.setGameObjEnable(txt_noEnergyShow, true);
                    ALUGUICommon.setLabelTxt(txt_noEnergyShow, TextTranslate.instance.getLanguage("#1_activity_fruit_no_energy", TimeUtil.SecondsToTime_hms(_cdInfo.remainSec), plazyObj.transName));
                    ALUGUICommon.setGameObjEnable(txtEnergy, false);
                    _m_wEnergyImg.hideWnd();
                    return;
                }
                else
                {
                    ALUGUICommon.setGameObjEnable(txt_noEnergyShow, false);
                    ALUGUICommon.setGameObjEnable(txtEnergy, true);
                    ALUGUICommon.setLabelTxt(txtEnergy, string.Format("{0}/{1}", _cdInfo.Count, _cdInfo.MaxCount));
                    _m_wEnergyImg.showWnd();
                    _m_wEnergyImg.setTexture(plazyObj.spt_icon);
                }
            }
        }
        /// <summary>
        /// Reads the Score_14 fruit-money item count from the player's items and shows it through
        /// the `#1_current_score` text.
        /// </summary>
        private void _refreshTotleScoreTxt()
        {
            //总共已经消耗了多少水果粉末
            long totleFruitPower = NPGCommon.getItemCount(CommonEnum.EItemType.FruitMoney, (long)CommonEnum.EFruitCurrency.Score_14, false);
            ALUGUICommon.setLabelTxt(txtTotelScore, TextTranslate.instance.getLanguage("#1_current_score", totleFruitPower));
        }
        //-------------------------------------------------------------------------------------
        //命中水果
        private void _RetHitFruit_207_002(params object[] objs)
        {
            if (!_m_iFruitPlateInfo.checkAllFruitCut())
            {
                ALUGUICommon.setGameObjEnable(btnKnifeLaunch, true);
            }
            if (objs == null || objs.Length != 1)
            {
                return;
            }
            if (objs[0] is GS2GC_207_002_RetHitFruit)
            {
                GS2GC_207_002_RetHitFruit s2cData = (objs[0] as GS2GC_207_002_RetHitFruit);
                int _score = s2cData.getGainScore();
                int _continueCut = s2cData.getContinueHitNum();
                bool _oneCut = false;
                if (_m_iFruitPlateInfo != null && _m_iFruitPlateInfo.fruitsPlateRefObj != null)
                {
                    // A one-cut happens when this hit's count equals the plate's fruit number. For
                    // example, hitting all 5 fruits of a 5-fruit plate plays the one-cut effect.
                    _oneCut = (s2cData.getCurHitNum() == _m_iFruitPlateInfo.fruitsPlateRefObj.fruit_num);
                }
                _playTxtAnimation(_score, _oneCut, _continueCut);
                if (_score > 0)
                {
                    _refreshFruitPlatWnd(true);
                }
            }
            // The fruit counters are refreshed only after every cut fruit has finished flying, so
            // the counts change when the fruit reach their targets. A new call replaces any
            // earlier pending wait without running it.
            _initCheckFlyEndTask(delegate ()
            {
                _OnUpdateOneFruit_207_050();
            });
            _refreshEnergyTxt();
            _refreshTotleScoreTxt();
        }
        //更新了一个果子
        private void _OnUpdateOneFruit_207_050(params object[] objs)
        {
            _refreshFruitContainer();
        }
        //更新了当前盘子
        private void _OnUpdateReaminFruit_207_053(params object[] objs)
        {
            FruitPlateInfo fruitPlateInfo = ModelUtil.generalFruitComponent.getFruitPlateInfo();
            if (fruitPlateInfo == null)
            {
                return;
            }
            _m_iFruitPlateInfo = fruitPlateInfo.copy();
        }
        //新盘子
        private void _OnNewFruitPlate_207_051(params object[] objs)
        {
            FruitPlateInfo fruitPlateInfo = ModelUtil.generalFruitComponent.getFruitPlateInfo();
            if (fruitPlateInfo == null || fruitPlateInfo.fruitsStageRefObj == null || fruitPlateInfo.fruitsPlateRefObj == null)
            {
                return;
            }
            // The launch button stays hidden until the redraw loads the new plate and the load
            // callback shows it again.
            ALUGUICommon.setGameObjEnable(btnKnifeLaunch, false);
            if (fruitPlateInfo.fruitsStageRefObj.level > _m_iFruitPlateInfo.fruitsStageRefObj.level)
            {
                //换阶段
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode
                    (
                        "gui/act/festival.unity3d",
                        "win_activity_festival_gather_plate_level_up",
                        EALUIWndLayer.Container,
                        fruitPlateInfo.fruitsStageRefObj.name,
                        0L,
                        delegate ()
                        {
                            _refreshWnd();
                        }
                    ));
                if (_m_wFruitPlate != null)
                {
                    _m_wFruitPlate.discard();
                }
                _m_wFruitPlate = null;
                _m_iFruitPlateInfo = fruitPlateInfo.copy();
                return;
            }
            _initCheckFlyEndTask(delegate ()
            {
                if (_m_wFruitPlate != null)
                {
                    _m_wFruitPlate.discard();
                }
                _m_wFruitPlate = null;
                _m_iFruitPlateInfo = fruitPlateInfo.copy();
                _refreshWnd();
            });
        }
        //好友分数
        private void _OnFriendScoreNotify_207_055(params object[] objs)
        {
            if (objs == null || objs.Length == 0)
            {
                return;
            }
            GS2GC_207_055_OnFriendScoreNotify _S2CCustomData = objs[0] as GS2GC_207_055_OnFriendScoreNotify;
            if (_S2CCustomData == null)
            {
                return;
            }
            //玩家info
            Common.Common_PlayerBaseInfo playerInfo = _S2CCustomData.getFriendInfo();
            //玩家拥有的分数
            long myOwnScore = NPGCommon.getItemCount(CommonEnum.EItemType.FruitMoney, (long)CommonEnum.EFruitCurrency.Score_14, false);
            if (playerInfo == null || _S2CCustomData.getFriendScore() <= myOwnScore)
            {
                ALUGUICommon.setGameObjEnable(go_friendInfo, false);
                if (_m_wFriendIcon != null)
                {
                    _m_wFriendIcon.hideWnd();
                }
                ALUGUICommon.setGameObjEnable(txtFriendName, false);
                ALUGUICommon.setGameObjEnable(txtBehindFriendScore, false);
                return;
            }
            ALUGUICommon.setGameObjEnable(go_friendInfo, true);
            if (_m_wFriendIcon != null)
            {
                _m_wFriendIcon.showWnd();
                _m_wFriendIcon.setPlayerInfo(playerInfo.getIcon(), playerInfo.getIconBak(), playerInfo.getVipLvl(), playerInfo.getCid(), true);
            }
            ALUGUICommon.setGameObjEnable(txtFriendName, true);
            ALUGUICommon.setLabelTxt(txtFriendName, TextTranslate.instance.getLanguage(playerInfo.getName() == null ? "" : playerInfo.getName()));
            ALUGUICommon.setGameObjEnable(txtBehindFriendScore, true);
            ALUGUICommon.setLabelTxt(txtBehindFriendScore, TextTranslate.instance.getLanguage("#1_festival_fruit_score_exceed_friend_tip", (_S2CCustomData.getFriendScore() - myOwnScore)));
        }
        //-------------------------------------------------------------------------------------
        //左右切换按钮
        private void _onRightBtnClick(GameObject _go)
        {
            if (_m_lAllKnifeList == null || _m_lAllKnifeList.Count <= 1)
            {
                return;
            }
            // During a rotation, the click is only remembered, and `_onRotationEnd` replays it.
            if (_m_bHasRotation) { _m_iNextOp = 1; return; }
            _m_lRotationOpSerialize++;
            GGUIWndknife _nowKnife = _getKnifeWndByIndex((int)_m_iNowKnifeId);
            long _rightKnifeId = (_m_iNowKnifeId + 1) % (_m_lAllKnifeList.Count + 1);
            if (_rightKnifeId == 0)
            {
                _rightKnifeId = 1;
            }
            _m_iNowKnifeId = _rightKnifeId;
            GGUIWndknife _nextKnife = _creatKnifeWnd((int)_m_iNowKnifeId);
            // Passing true places the incoming knife in the left slot, which the plate then
            // rotates into the centre.
            _initRotationTask(_nowKnife, _nextKnife, true);
        }
        /// <summary>
        /// Moves to the previous knife id and wraps below 1 to the last id. With 3 knives, id 2
        /// goes to 1, and id 1 gives 0 % 4 = 0, which becomes 3.
        /// </summary>
        private void _onLeftBtnClick(GameObject _go)
        {
            if (_m_lAllKnifeList == null || _m_lAllKnifeList.Count <= 1)
            {
                return;
            }
            if (_m_bHasRotation) { _m_iNextOp = -1; return; }
            _m_lRotationOpSerialize++;
            GGUIWndknife _nowKnife = _getKnifeWndByIndex((int)_m_iNowKnifeId);
            long _leftKnifeId = (_m_iNowKnifeId - 1) % (_m_lAllKnifeList.Count + 1);
            if (_leftKnifeId <= 0)
            {
                _leftKnifeId = _m_lAllKnifeList.Count;
            }
            _m_iNowKnifeId = _leftKnifeId;
            GGUIWndknife _nextKnife = _creatKnifeWnd((int)_m_iNowKnifeId);
            _initRotationTask(_nowKnife, _nextKnife, false);
        }
        /// <summary>
        /// 按钮发射水果刀
        /// </summary>
        /// <param name="_go"></param>
        private void _onKnifeLaunchBtnClick(GameObject _go)
        {
            // Launching during a rotation first bumps the serial and then runs the end step at
            // once, so the next knife is already centred and opaque before it flies.
            // A queued left or right click is dropped first, so _onRotationEnd does not replay it.
            if (_m_bHasRotation) { _m_lRotationOpSerialize++; _m_iNextOp = 0; _onRotationEnd(); }
            PlayerLazyCDInfo _lazyCdInfo = NPPlayer.instance.lazyCdComp.getLazyCDInfo(HotfixConst.FRUIT_ENERGY_LAZY, 0);
            GeneralFruitsKnifeInfoRefObj _info = HotfixRefdataCoreMgr.instance.generalFruitsKnifeInfoCore.getRef(_m_iNowKnifeId);
            if (_lazyCdInfo == null || _info == null)
            {
                return;
            }
            // Not enough energy for this knife's strength cost opens the buy window instead of
            // launching. For example, a cost of 3 with 2 energy opens the buy window.
            if (_lazyCdInfo.Count < _info.strength)
            {
                //购买精力
                _onBtnBuyEnergyClick(null);
                return;
            }
            GGUIWndknife _nowKnife = _getKnifeWndByIndex((int)_m_iNowKnifeId);
            if (_nowKnife == null)
            {
                return;
            }
            // Launch, switching and rollback are all locked until the flight ends.
            // `_onKnifeFlyEnd` undoes the switch and rollback locks.
            ALUGUICommon.setGameObjEnable(btnKnifeLaunch, false);
            ALUGUICommon.setButtonEnable(btnLeftChgKnife, false);
            ALUGUICommon.setButtonEnable(btnRightChgKnife, false);
            NPGUIQueueMgr.instance.CloseRollBack();
            // The knife flies up to the vertical position of `knifeFlyOverTransform`, and the
            // plate is told the knife id and its cut range at the same time.
            _nowKnife.knifeLaunch(knifeFlyOverTransform.position.y, delegate()
            {
                _onKnifeFlyEnd();
            });
            _m_wFruitPlate.launchKnife(_m_iNowKnifeId, _nowKnife.knifeCutRange);
        }
        /// <summary>
        /// 购买活力按钮
        /// </summary>
        /// <param name="_go"></param>
        private void _onBtnBuyEnergyClick(GameObject _go)
        {
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode
                    (
                        "gui/act/festival.unity3d",
                        "win_activity_festival_gather_cut_fruit_buy",
                        EALUIWndLayer.Container,
                        null,
                        0L,
                        delegate ()
                        {
                            _refreshEnergyTxt();
                        }
                    ));
        }
        /// <summary>
        /// 水果盘信息按钮
        /// </summary>
        /// <param name="_go"></param>
        private void _onPlateInfoShowClick(GameObject _go)
        {
            if (_m_wFruitPlateInfoSubWnd != null)
            {
                _m_wFruitPlateInfoSubWnd.showWnd();
                _m_wFruitPlateInfoSubWnd.setData(_m_iFruitPlateInfo);
            }
        }
        //-------------------------------------------------------------------------------------
        private GGUIWndknife _creatKnifeWnd(int _id)
        {
            if (_id <= 0 || _m_iFruitPlateInfo == null || _m_iFruitPlateInfo.fruitsPlateRefObj == null)
            {
                return null;
            }
            // A size mismatch with the knife reference list rebuilds the array. That discards
            // every existing knife window first.
            if (_m_lKnifeWndList == null || _m_lKnifeWndList.Length != _m_lAllKnifeList.Count + 1)
            {
                _initKnifeWndList(_m_lAllKnifeList.Count + 1);
            }
            if (_id >= _m_lKnifeWndList.Length)
            {
                return null;
            }
            GeneralFruitsKnifeInfoRefObj _refObj = HotfixRefdataCoreMgr.instance.generalFruitsKnifeInfoCore.getRef(_id);
            if (_refObj == null || _refObj.asset_prefab == null)
            {
                return null;
            }
            GGUIWndknife _wnd = _m_lKnifeWndList[_id];
            // A loaded window is reused and re-parented. A missing or unloaded one is replaced by
            // a new window that gets its data in the load callback. The new window is stored
            // before loading finishes, so later lookups by id already find it.
            if (_wnd == null || _wnd.isLoaded == false)
            {
                _wnd = new GGUIWndknife
                    (
                    _refObj.asset_prefab.assetPath,
                    _refObj.asset_prefab.wndObjName,
                    normalKnifeParent
                    );
                _wnd.load(delegate ()
                {
                    _wnd.showWnd();
                    _wnd.setData(_refObj, _m_iFruitPlateInfo.fruitsPlateRefObj.fruit_num);
                    _wnd.OnKnifeFly = _onKnifeFly;
                });
                _m_lKnifeWndList[_id] = _wnd;
            }
            else
            {
                _wnd.showWnd();
                _wnd.setData(_refObj, _m_iFruitPlateInfo.fruitsPlateRefObj.fruit_num);
                _wnd.setParent(normalKnifeParent);
                _wnd.OnKnifeFly = _onKnifeFly;
            }
            // Every created or reused knife is reset to zero position and unit scale under
            // `normalKnifeParent`, and the cut-range bar takes this knife's scale.
            _setCutRangeScale(_wnd.cutRangeScale);
            _wnd.setPosition(new Vector3(0, 0, 0));
            _wnd.setScale(new Vector3(1, 1, 1));
            return _wnd;
        }
        private bool _removeKnifeWnd(int _id)
        {
            if (_id < 0 || _getKnifeWndByIndex(_id) == null)
            {
                return false;
            }
            GGUIWndknife _wnd = _m_lKnifeWndList[_id];
            if (_wnd != null)
            {
                _wnd.discard();
            }
            _m_lKnifeWndList[_id] = null;
            return true;
        }
        private bool _removeKnifeWnd(GGUIWndknife _wnd)
        {
            if (_wnd == null || _m_lKnifeWndList == null)
            {
                return false;
            }
            for (int i = 0; i < _m_lKnifeWndList.Length; i++)
            {
                GGUIWndknife _vWnd = _m_lKnifeWndList[i];
                if (_vWnd != null && _vWnd == _wnd)
                {
                    _vWnd.discard();
                    _m_lKnifeWndList[i] = null;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns null for negative ids, a missing array or an id past its end, so callers can
        /// pass any id.
        /// </summary>
        private GGUIWndknife _getKnifeWndByIndex(int _id)
        {
            if (_id < 0 || _m_lKnifeWndList == null || _id >= _m_lKnifeWndList.Length)
            {
                return null;
            }
            return _m_lKnifeWndList[_id];
        }
        private int _getKnifeIndexByWnd(GGUIWndknife _wnd)
        {
            if (_wnd == null || _m_lKnifeWndList == null)
            {
                return -1;
            }
            for (int i = 0; i < _m_lKnifeWndList.Length; i++)
            {
                if (_m_lKnifeWndList[i] == _wnd)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Always discards the current knife windows first. A length of zero or less leaves the
        /// array null.
        /// </summary>
        private void _initKnifeWndList(int len)
        {
            _discardKnifeList();
            if (len > 0)
            {
                _m_lKnifeWndList = new GGUIWndknife[len];
            }
        }
        private void _clearKnifeList()
        {
            if (_m_lKnifeWndList == null || _m_lKnifeWndList.Length == 0)
            {
                return;
            }
            for (int i = 0; i < _m_lKnifeWndList.Length; i++)
            {
                GGUIWndknife _wnd = _m_lKnifeWndList[i];
                if (_wnd != null)
                {
                    _wnd.discard();
                }
                _wnd = null;
            }
        }
        private void _discardKnifeList()
        {
            _clearKnifeList();
            _m_lKnifeWndList = null;
        }

        //-------------------------------------------------------------------------------------

        private void _initRotationTask(GGUIWndknife _nowCenterKnife, GGUIWndknife _nextCenterKnife, bool _isRightRotation)
        {
            if (_nowCenterKnife == null || _nextCenterKnife == null)
            {
                return;
            }
            _setCutRangeScale(0);
            _m_wNowKnife = _nowCenterKnife;
            _m_cNowKnifeColor = _m_wNowKnife.knifeImage.color;
            _m_cNowKnifeColor.a = 1;
            _m_wNowKnife.knifeImage.color = _m_cNowKnifeColor;
            _m_wNowKnife.setAnimationEnabel(false);
            _m_wNextKnife = _nextCenterKnife;
            _m_cNextKnifeColor = _m_wNextKnife.knifeImage.color;
            _m_cNextKnifeColor.a = 0;
            _m_wNextKnife.knifeImage.color = _m_cNextKnifeColor;
            _m_wNextKnife.setAnimationEnabel(false);
            _m_wNowKnife.setParent(knifeCenterTransform);
            _m_wNowKnife.setPosition(new Vector3(0, 0, 0));
            _m_wNowKnife.setRotation(0, 0, 0);
            // A right switch uses the left slot, which sits at +90, with the plate ending at -90.
            // A left switch uses the right slot at -90 with the plate ending at +90. Either way
            // the incoming knife reaches 0 degrees.
            _m_wNextKnife.setParent(_isRightRotation ? knifeLeftTransform : knifeRightTransform);
            _m_wNextKnife.setPosition(new Vector3(0, 0, 0));
            _m_wNextKnife.setRotation(0, 0, 0);
            long _endPos1 = _isRightRotation ? -90 : 90;
            // The values are the plate angle, the outgoing alpha and the incoming alpha, as 0–255.
            // A right switch goes from {0, 255, 0} to {-90, 0, 255}.
            List<long> _startInt = new List<long>() { 0, 255, 0 };
            List<long> _endInt = new List<long>() { _endPos1, 0, 255 };
            _m_lRotationOpSerialize++;
            _m_bHasRotation = true;
            HotfixMonoTaskLerpComplexStartEndValueByTime.startLerpTask(
                delegate ()
                {
                    // The lerp task is given this check, which reports true once either knife
                    // reference has been cleared.
                    return _m_wNowKnife == null || _m_wNextKnife == null;
                },
                _m_lRotationOpSerialize,
                _startInt,
                _endInt,
                knifeRotationTime,
                _onRotation,
                null,
                delegate ()
                {
                    return _m_lRotationOpSerialize;
                },
                _onRotationEnd
                );
        }
        /// <summary>
        /// Bumps the serial so it no longer matches the value a running rotation started with. It
        /// also clears the rotating flag and any queued switch, leaving the knives wherever they
        /// are.
        /// </summary>
        private void _discardRotationTask()
        {
            _m_lRotationOpSerialize++;
            _m_bHasRotation = false;
            _m_iNextOp = 0;
        }
        /// <summary>
        /// Applies one lerp step. The first value sets the plate angle, and the other two become
        /// alphas by dividing by 255. Halfway through a right switch that is about -45 degrees and
        /// alphas near 0.5 each.
        /// </summary>
        private void _onRotation(List<long> _numList)
        {
            if (_numList == null || _numList.Count != 3)
            {
                return;
            }
            if (knifePlateTransform != null)
            {
                knifePlateTransform.localRotation = Quaternion.Euler(0, 0, (float)_numList[0]);
            }
            if (_m_wNowKnife != null)
            {
                _m_cNowKnifeColor.a = (_numList[1] / 255f);
                _m_wNowKnife.knifeImage.color = _m_cNowKnifeColor;
            }
            if (_m_wNextKnife != null)
            {
                _m_cNextKnifeColor.a = (_numList[2] / 255f);
                _m_wNextKnife.knifeImage.color = _m_cNextKnifeColor;
            }
        }
        /// <summary>
        /// Finishes a switch. It hides the outgoing knife, moves the incoming one back to
        /// `normalKnifeParent` at rest, restores its cost label, cut range and range animation, and
        /// resets the plate angle. After that it replays at most one switch clicked during the
        /// rotation.
        /// </summary>
        private void _onRotationEnd()
        {
            if (_m_wNowKnife != null)
            {
                _m_cNowKnifeColor.a = 0;
                _m_wNowKnife.knifeImage.color = _m_cNowKnifeColor;
                _m_wNowKnife.hideWnd();
                _m_wNowKnife.setAnimationEnabel(true);
            }
            if (_m_wNextKnife != null)
            {
                _m_cNextKnifeColor.a = 1;
                _m_wNextKnife.knifeImage.color = _m_cNextKnifeColor;
                _m_wNextKnife.setParent(normalKnifeParent);
                _m_wNextKnife.setPosition(new Vector3(0, 0, 0));
                _m_wNextKnife.setScale(new Vector3(1, 1, 1));
                _m_wNextKnife.setRotation(0, 0, 0);
                _m_wNextKnife.setAnimationEnabel(true);
                _refreshCostEnergyTxt(_m_wNextKnife.KnifeInfoRefObj);
                _setCutRangeScale(_m_wNextKnife.cutRangeScale);
                _playCutRangeAnimation();
            }
            // The plate returns to zero after the incoming knife has left its slot, so the slots
            // are back at their resting angles for the next switch.
            knifePlateTransform.localRotation = Quaternion.Euler(0, 0, 0);
            _m_bHasRotation = false;
            //right:1 left-1 none 0
            if (_m_iNextOp == 1)
            {
                _onRightBtnClick(null);
            }
            else if (_m_iNextOp == -1)
            {
                _onLeftBtnClick(null);
            }
            _m_iNextOp = 0;
        }
        //-------------------------------------------------------------------------------
        private void _initAniamtion()
        {
            if (animationTxt != null)
            {
                AnimationState _state = animationTxt[txtOneCutShowAniName];
                if (_state != null)
                {
                    _state.layer = 1;
                }
                _state = animationTxt[txtContinueCutAniName];
                if (_state != null)
                {
                    _state.layer = 2;
                }
            }
        }
        /// <summary>
        /// Shows a floating gain tip for a positive score. A one-cut plays its text, sound and
        /// clip. A combo of two or more hits shows its count, plays its sound and runs its clip.
        /// Each sound stops the previous instance of the same cue and stores the new audio object
        /// id.
        /// </summary>
        private void _playTxtAnimation(int _score, bool _oneCut, int _continueCut)
        {
            if (_score > 0)
            {
                _AT_AdditionUIScene<GUIAddSceneGainTips>.instance.showTip(TextTranslate.instance.getLanguage("#1_add_source", _score));
            }
            if (_oneCut)
            {
                ALUGUICommon.setGameObjEnable(txtOneCutShow, true);
                _stopAudio(_m_lAudioOneCutId);
                _playAudio(audio_oneCutId, out _m_lAudioOneCutId);
                if (animationTxt != null)
                {
                    animationTxt.StopSameLayerForcePlay(txtOneCutShowAniName);
                }
            }
            if (_continueCut > 1)
            {
                ALUGUICommon.setGameObjEnable(txtContinueCut, true);
                ALUGUICommon.setLabelTxt(txtContinueCut, TextTranslate.instance.getLanguage("#1_festival_fruit_cut_combo", _continueCut));
                _stopAudio(_m_lAudioContinueCutId);
                _playAudio(audio_continueCutId, out _m_lAudioContinueCutId);
                if (animationTxt != null)
                {
                    animationTxt.StopSameLayerForcePlay(txtContinueCutAniName);
                }
            }
        }
        private void _playScoreTxtAni(int _score)
        {
            if (_score > 0 && animationTxt != null)
            {
                ALUGUICommon.setGameObjEnable(txtScore, true);
                ALUGUICommon.setLabelTxt(txtScore, _score);
            }
        }
        private void _playOneCutTxtAni(bool _oneCut)
        {
            if (_oneCut && animationTxt != null)
            {
                ALUGUICommon.setGameObjEnable(txtOneCutShow, true);
                animationTxt.StopSameLayerForcePlay(txtOneCutShowAniName);
            }
        }
        private void _playContinueCut(int _continueCut)
        {

            if (_continueCut > 1 && animationTxt != null)
            {
                ALUGUICommon.setGameObjEnable(txtContinueCut, true);
                ALUGUICommon.setLabelTxt(txtContinueCut, _continueCut);
                animationTxt.StopSameLayerForcePlay(txtContinueCutAniName);
            }
        }
        /// <summary>
        /// Hides the score, one-cut and combo labels so a later show starts without leftover effect
        /// text.
        /// </summary>
        private void _reSetAnimation()
        {
            ALUGUICommon.setGameObjEnable(txtScore, false);
            ALUGUICommon.setGameObjEnable(txtOneCutShow, false);
            ALUGUICommon.setGameObjEnable(txtContinueCut, false);
        }
        //-------------------------------------------------------------------------------
        private void _initCheckFlyEndTask(Action _onEndDone)
        {
            _discardFlyEndTask(false);
            _m_aFruitFlyEndDone = _onEndDone;
            _m_tFlyEndTask = NPMonoTaskFrameCall.makeFrameTask(_checkFruitFlyEnd);
        }
        /// <summary>
        /// Callers choose whether the pending callback runs. Hide passes true so deferred updates
        /// still happen, while discard and re-arming pass false.
        /// </summary>
        private void _discardFlyEndTask(bool _needCallBack)
        {
            if (_m_aFruitFlyEndDone != null & _needCallBack)
            {
                _m_aFruitFlyEndDone();
            }
            _m_aFruitFlyEndDone = null;
            if (_m_tFlyEndTask != null)
            {
                _m_tFlyEndTask.discard();
            }
            _m_tFlyEndTask = null;
        }
        /// <summary>
        /// Ends the wait and runs the callback once the plate reports every fruit flight finished.
        /// It does the same when no plate exists, so the callback is never left waiting.
        /// </summary>
        private void _checkFruitFlyEnd()
        {
            if (_m_wFruitPlate == null || _m_wFruitPlate.allFruitFlyEnd())
            {
                _discardFlyEndTask(true);
            }
        }
        //-------------------------------------------------------------------------------
        private void _stopAllAudio()
        {
            _stopAudio(_m_lAudioContinueCutId);
            _stopAudio(_m_lAudioOneCutId);
            _stopAudio(_m_lAudioKnifeFlyId1);
            _stopAudio(_m_lAudioKnifeFlyId2);
        }
        /// <summary>
        /// Stops a clip only while the audio manager reports it as playing, so stale or zero ids
        /// are ignored.
        /// </summary>
        private void _stopAudio(long _audioObjId)
        {
            if (PlayerAudioMgr.instance.isAudioPlaying(_audioObjId))
            {
                PlayerAudioMgr.instance.stopClip(_audioObjId);
            }
        }
        /// <summary>
        /// An audio id of 0 or below plays nothing, stores 0 as the object id and returns false.
        /// </summary>
        private Boolean _playAudio(long _audioId, out long _audioObjId)
        {
            if (_audioId <= 0)
            {
                _audioObjId = 0;
                return false;
            }
            _audioObjId = PlayerAudioMgr.instance.playClip(_audioId);
            return true;
        }
        //-------------------------------------------------------------------------------
        private void _setCutRangeScale(float _scale)
        {
            ALUGUICommon.setUIObjScale(go_cutRange.transform, new Vector2(_scale, 1));
        }
        private void _playCutRangeAnimation()
        {
            if (ani_cutRangeShow != null)
            {
                ani_cutRangeShow.ForcePlay(cutRangeShowAniName);
            }
        }
        //-------------------------------------------------------------------------------
        private void _discardCdRefreshTask()
        {
            if (_m_tCdRefreshTask != null)
            {
                _m_tCdRefreshTask.discard();
            }
            _m_tCdRefreshTask = null;
        }
        /// <summary>
        /// Replaces any existing energy task with a new timer task that calls `_refreshEnergyTxt`.
        /// Hide and discard remove it.
        /// </summary>
        private void _initCdRefreshTask()
        {
            _discardCdRefreshTask();
            _m_tCdRefreshTask = NPMonoTaskTimerAction.makeFrameTask(_refreshEnergyTxt, 1);
        }
    }
}
