/*
 * Drives the heads-up display of an archery minigame. It reacts to game-manager delegates,
 * message-system messages and player cooldown events, and turns their payloads into labels,
 * sliders, pooled tip and sight widgets, tweens and effects. _onWndInitDoneMG must run first: it
 * binds the widgets by property name and builds the pools and child windows that every later
 * method uses. _onShowWnd subscribes the handlers and may request a stage start, and _onHideWndMG
 * removes the same subscriptions and returns pooled items. Several long serial counters are shared
 * between methods and deferred callbacks; bumping one makes any lerp, timer or popup callback that
 * captured the older value do nothing. Many handlers finish by calling _refreshWnd, which redraws
 * every section from the model.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using DG.Tweening;
using FENTEDOR.CustomUI;
using RedBlueGames.LiteFSM.Hotfix;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix;

public partial class GUIWndArcheryGame : NPGGUIWndCustom
{
    /// <summary>
    /// Keeps each locked-enemy sight marker on top of its enemy, one frame at a time. deal()
    /// projects each enemy's follower point through the 3D control camera to screen space, then
    /// back through the UI camera, and re-queues itself for the next frame. The chain ends when the
    /// window's _m_sightFollowTaskSerialize no longer equals the serial captured here. A new
    /// activation bumps that counter, so the older task stops at its next deal().
    /// </summary>
    private class SightItemPosFollowTask : _IALBaseMonoTask
    {
        /// <summary>
        /// Serial captured at creation. deal() compares it with the window's current counter to
        /// decide whether this task is still the live one.
        /// </summary>
        private long _m_lSerialize;

        private GUIWndArcheryGame _m_wnd;

        /// <summary>
        /// The list reference is shared with the window's _m_sightItemList. Items the window adds
        /// or removes later are therefore seen by the next deal() without recreating the task.
        /// </summary>
        private List<GGUIWndArcherySightItem> _m_lSightItemList;

        private Vector3 _m_vUnitVCameraForward;

        private Camera _m_cTDCamera;

        private Camera _m_cUICamera;

        /// <summary>
        /// Both cameras are read once here, so every later deal() uses the cameras that were
        /// current when the task was built. The `as` cast needs the main mono to be an
        /// MGMainCameraMono.
        /// </summary>
        public SightItemPosFollowTask(GUIWndArcheryGame _wnd, List<GGUIWndArcherySightItem> _sightItemList, long _taskSerialize)
        {
            _m_lSerialize = _taskSerialize;
            _m_wnd = _wnd;
            _m_lSightItemList = _sightItemList;
            _m_cTDCamera = global::WCGCameraController.instance.controlCamera;
            _m_cUICamera = (_AALMonoMain.instance as MGMainCameraMono).uiCamera;
            _m_vUnitVCameraForward = _m_cUICamera.transform.forward.normalized;
        }

        public void deal()
        {
            // Returning without re-queuing ends the task. This is how a stale task (serial
            // mismatch) or a task with no list stops for good.
            if (_m_lSightItemList == null || _m_lSerialize != _m_wnd._m_sightFollowTaskSerialize)
            {
                return;
            }
            GGUIWndArcherySightItem item = null;
            for (int i = 0; i < _m_lSightItemList.Count; i++)
            {
                item = _m_lSightItemList[i];
                // Unity's overloaded == treats destroyed objects as null. Items whose window,
                // enemy or follower is gone are skipped for this frame but stay in the list.
                if (!(item == null) && !(item.wnd == null) && item.enemyUnit != null && !(item.enemyUnit.uiPosFollower == null))
                {
                    Vector3 pos = item.enemyUnit.uiPosFollower.position;
                    // The screen point's z is the depth from the 3D camera. ScreenToWorldPoint
                    // reuses it as a distance from the UI camera, and the next lines flatten z
                    // back onto the UI plane.
                    Vector3 screenPos = _m_cTDCamera.WorldToScreenPoint(pos);
                    Vector3 uiPos = _m_cUICamera.ScreenToWorldPoint(screenPos);
                    if (item.wnd.transform != null)
                    {
                        item.wnd.transform.position = uiPos;
                        // Zeroing local z after setting the world position keeps the marker in the
                        // canvas plane, whatever depth the projection produced.
                        item.wnd.transform.localPosition = item.wnd.transform.localPosition.SetZ(0f);
                    }
                }
            }
            // Re-queues for the next frame. Without this call the markers would be placed once and
            // then freeze.
            ALMonoTaskMgr.instance.addNextFrameLaterTask(this);
        }
    }

    /// <summary>
    /// The public widget fields from here on are assigned by name in _onWndInitDoneMG. Each one is
    /// null when the skin has no property of that name or type, because of the `as` casts, which is
    /// why many methods null-check them first.
    /// </summary>
    public GameObject goSight;

    public RectTransform rectTransSight;

    public GameObject goSpoilsValue;

    public TextEx textSpoilsValue;

    public Slider sldSpoils;

    public GameObject btnSpoilsDrawReward;

    public TextEx txtArrowCount;

    public TextEx txtRemainTime;

    public GameObject btnAddArrow;

    public TextEx txtMyScore;

    public GGUIMonoCommonTab tgeScoreRank;

    public TextEx txtMyRank;

    public TextEx txtTeamScore;

    public TextEx txtTeamRank;

    public TextEx txtStageName;

    public Slider sldStageProgress;

    public TextEx txtStageProgress;

    public GameObject goStepMaxShow;

    public GameObject goStepMaxHide;

    public GameObject btnTeamSkill;

    public Slider sldTeamSkillEnergy;

    public Slider sldTeamSkillCD;

    public GameObject goTeamSkillEnergyFullShow;

    public TextEx txtCanUseSkillTimes;

    public Image imgSkill;

    public GameObject goNoSkillShow;

    public GameObject btnRewardStage;

    public Image rewardStageGrayCtrl;

    public RectTransform goRewardStage;

    public Animation rewardStageAnim;

    public RectTransform rectTipCacheParent;

    public RectTransform rectTipParent;

    public GameObject goTipDefaultPos;

    public GUIMonoSkin monoSightItem;

    public RectTransform rectSightCache;

    public RectTransform rectSightParent;

    public GameObject goSkillActivateTips;

    public TextEx txtSkillActivateTips;

    public GameObject goHitTarget;

    public RawImage texHitImage;

    public GameObject goHitHeadShow;

    public RectTransform rectCancleSightArea;

    public GameObject goCancleSightAreaTips;

    public GameObject gofullScreenMask;

    public TextEx rwardstageBtnContent;

    public Animation reticleAnimation;

    public RectTransform rectSfxSpoilsRoot;

    public RectTransform rectSfxSkillRoot;

    public GameObject btnReturn;

    public GameObject goTimeCountDown;

    public TextEx txtTime;

    public Animation timeCountdownAnim;

    public RectTransform timeCountdownPos;

    public TextEx txtFrozenSkillRemainTime;

    public Slider sldFrozenSkillRemainTime;

    public GameObject goSkillTimeRemain;

    public TextEx txtHitFeatureName;

    public GUIMonoSkin monoTipContainer;

    public GUIMonoSkin monoRightTipContainer;

    public RectTransform parentSfxFullScene;

    public GUIMonoSkin monoEnterStagePrefab;

    public GameObject btnChat;

    public TextEx txtChatRedTip;

    public GameObject goChatRedTip;

    public GUIMonoSkin monoEnterNewStage;

    /// <summary>
    /// Gates _onTimerUpdate. It is true while no countdown is running and starts true, so a frame
    /// task created before _showCountdownTime would do nothing.
    /// </summary>
    private bool _m_bIsStop = true;

    /// <summary>
    /// Objects enabled when the normal-stage arrow count is zero; noArrowHideList holds their
    /// counterparts, enabled when arrows remain.
    /// </summary>
    public GameObject[] noArrowShowList;

    public GameObject[] noArrowHideList;

    public Image[] rewardstagegrayctrl;

    /// <summary>
    /// Templates for floating score tips. Each non-null entry gets its own pool in
    /// _m_dTipWndCacheMap, keyed by its array index, and that index is the tip type used by
    /// _popNumTip and _pushNumTip.
    /// </summary>
    public GGUIMonoCommonNumTip[] scoreUpTipTmpList;

    public GameObject[] normalStageShow;

    public GameObject[] rewardStageShow;

    /// <summary>
    /// Full-scene effect id played for reward stages: after the start countdown, and again when an
    /// activated skill ends inside a reward stage.
    /// </summary>
    public int sfxRewardStageId;

    /// <summary>
    /// Speed passed to the exp lerp task. Values at or below 0.0001 fall back to 300.
    /// </summary>
    public float exp_lerp_speed;

    /// <summary>
    /// Passed as the duration argument of DOValue when the skill-energy slider tweens up.
    /// </summary>
    public float skill_lerp_speed;

    public string rewardStageBtnAnimName;

    /// <summary>
    /// Played when the reticle first leaves its rest position. reticleAnimName2 is played when the
    /// game state becomes Ready.
    /// </summary>
    public string reticleAnimName;

    public string reticleAnimName2;

    /// <summary>
    /// The reticle's anchoredPosition read at init. It is the rest position that shooting, cancel
    /// and invalid-shot handlers send the reticle back to.
    /// </summary>
    private Vector2 _m_defaultReticlePos;

    /// <summary>
    /// Last position given to _setReticlePos. It equals _m_defaultReticlePos only while the reticle
    /// is at rest, which is what triggers the show animation on the next move.
    /// </summary>
    private Vector2 _m_lastReticlePos;

    /// <summary>
    /// Every DOTween tween this window starts is registered here, so hide and discard can kill all
    /// of them in one call.
    /// </summary>
    private TweenContainer _m_tweenContainer;

    private GGUIWndCommonTab _m_wTgeTeamScore;

    private GuiWndSprite _m_wSkillIconWnd;

    private GUIWndArcheryShowTipConatainer _m_wTipContainer;

    private GUIWndArcheryShowTipConatainer _m_wRightTipContainer;

    /// <summary>
    /// Bumped each time a SightItemPosFollowTask is started. Older tasks compare against it and
    /// stop.
    /// </summary>
    private long _m_sightFollowTaskSerialize;

    /// <summary>
    /// Token for the exp lerp. _showExpLerp bumps it and hands the lerp task both the value and a
    /// getter, so starting a new lerp, hiding, resetting or discarding makes the running lerp stop.
    /// </summary>
    private long _m_lOpSerialize;

    /// <summary>
    /// Token for the hit-tip hide timer, so only the timer of the most recent hit tip may hide it.
    /// </summary>
    private long _m_showHitTipSerialize;

    /// <summary>
    /// Token checked by the stage-up popup's close callback. Hide, reset, discard, activity end and
    /// leaving for the entrance all bump it, so a popup that closes afterwards does not re-enter
    /// the game.
    /// </summary>
    private long _m_showStageUpRewardSerialize;

    /// <summary>
    /// Exp value currently on screen. Exp lerps start from it instead of from the model.
    /// </summary>
    private long _m_lWndShowExp;

    private long _m_lLerpSpoilsSerialize;

    /// <summary>
    /// Spoils value currently on screen, the start point of the next spoils lerp.
    /// _m_lLerpSpoilsSerialize plays the same cancel role for spoils lerps that _m_lOpSerialize
    /// plays for exp.
    /// </summary>
    private long _m_lWndShowSpoilsValue;

    private bool _m_bShowTeamScoreRank;

    /// <summary>
    /// Tip windows popped for floating tips. Hide clears the list, and the pools themselves take
    /// the windows back through pushAllBackItem.
    /// </summary>
    private List<GGUIWndCommonNumTip> _m_lNumTipWndList;

    private Dictionary<int, GCommonNumTipWndCache> _m_dTipWndCacheMap;

    /// <summary>
    /// Pool of sight-marker windows. _m_sightItemList holds the ones currently shown, one per enemy
    /// dbId.
    /// </summary>
    private GGUIWndArcherySightItemCache _m_sightItemCache;

    private List<GGUIWndArcherySightItem> _m_sightItemList;

    /// <summary>
    /// Derived in _showSkill as energy divided by the per-use limit. _m_curShowSkillEnergy is the
    /// remainder shown on the slider.
    /// </summary>
    private int _m_canUseSkillTimes;

    private int _m_curShowSkillEnergy;

    /// <summary>
    /// Denominator of the cooldown slider: the configured team skill cooldown in ms, or 3000 when
    /// the config value is not positive.
    /// </summary>
    private int _m_maxCD;

    /// <summary>
    /// How long, in seconds, a hit-part tip stays visible before its timer hides it.
    /// </summary>
    private float _m_hit_feature_duration;

    private Color _m_origColor;

    /// <summary>
    /// Team group of the archery activity, resolved in _onShowWnd. It stays null when the activity
    /// has no team group, and several handlers then skip their team logic.
    /// </summary>
    private TeamGroupInfo _m_iTeamGroupInfo;

    /// <summary>
    /// Effects spawned by _showSfx. They are kept so hide and discard can discard them.
    /// </summary>
    private List<UISfxObj> _m_sfxList;

    /// <summary>
    /// Countdown end as whole seconds of Time.realtimeSinceStartup (start time truncated plus
    /// duration).
    /// </summary>
    private long _m_lCountdownTime;

    /// <summary>
    /// Digits appear only once the remaining whole seconds drop to this value or below.
    /// </summary>
    private long _m_lShowTime;

    private long _m_lCurLeftTime;

    /// <summary>
    /// Remaining seconds at the last displayed tick, so the label and animation update once per
    /// change and not every frame.
    /// </summary>
    private long _m_lLastLeftTime;

    private NPMonoTaskFrameCall _m_ftFrameTask;

    /// <summary>
    /// Callback run once when the countdown is hidden, whether it ran out or was hidden early.
    /// </summary>
    private Action _m_dCountdownDoneAction;

    /// <summary>
    /// Set when a stage-up popup was queued during this showing. _onRetArcheryHitTarget then shows
    /// item rewards as tips and does not open the box window.
    /// </summary>
    private bool _m_bpopUpStageUp;

    /// <summary>
    /// Value driven by the reticle return tween. Each tween step passes it to _setReticlePos.
    /// </summary>
    private Vector3 doTweenMoveV = Vector3.zero;

    /// <summary>
    /// The single full-scene effect. _playFullSceneSfx discards the previous one before playing
    /// another.
    /// </summary>
    private UISfxObj _m_sfxFullScene;

    private GGUIWndCountdown _m_enterStagePrefab;

    private GGUIWndCountdown _m_enterNewStage;

    public GUIWndArcheryGame(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.NORMAL)
        : base(_monoAssetPath, _monoObjName, _layer)
    {
    }

    /// <summary>
    /// Mirror of _onHideWndMG: every subscription added here is removed there. A handler added in
    /// one but not the other stays attached to a singleton. After subscribing, it bumps the serials
    /// so callbacks left over from an earlier showing are ignored, then asks the server for rank
    /// scores. Only when the activity has a resolvable team group does it go on to request the
    /// stage start, show the entry banner and the tip containers, and refresh the chat red tip.
    /// </summary>
    protected override void _onShowWnd(object _customParam)
    {
        GTDAddsceneArchery.instance.onSightPosChg += _onSightPosChg;
        GTDAddsceneArcheryRewardStage.instance.onSightPosChg += _onSightPosChg;
        GTDAddsceneArchery.instance.onUnPress += _onSightDone;
        GTDAddsceneArcheryRewardStage.instance.onUnPress += _onSightDone;
        ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_SHOOTING_START, _onArcheryShootingStart);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_SHOOTING_DONE, _onArcheryShootingDone);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_TARGET_RET, _onRetArcheryHitTarget);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_SPOILS_CHG, _onArcherySpoilsChg);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_DRAW_SPOILS_REWARD, _onArcheryDrawSpoilsReward);
        ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_RET_RANK_SCORE, _onArcheryRetRankScore);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_SKILL_CHG, _onArcherySkillChg);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_STEP_CHG, _onArcheryStepChg);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_TARGET_FIRE_FLY_TIPS, _onArcheryTargetFireFlyTips);
        WinMsg.RegisterMsg((WinMsgType)519, _onRedTipChg);
        NPPlayer.instance.lazyCdComp.onCountChg += _onPlayerLazyCDCountChg;
        NPPlayer.instance.lazyCdComp.onCDChg += _onPlayerLazyCDChg;
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_TARGET_ADD, _onArcheryAddTarget);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_TARGET_REMOVE, _onArcheryRemoveTarget);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_START_STAGE, _onRetArcheryStartStage);
        StateMachine stateMachine = ArcheryGameMgr.instance.stateMachine;
        // Delegate.Combine is the long form of +=. The matching Delegate.Remove in _onHideWndMG
        // works with a new delegate because delegates compare equal by target and method.
        stateMachine.OnStateChange = (Action<int, int>)Delegate.Combine(stateMachine.OnStateChange, new Action<int, int>(_onStateChange));
        ArcheryGameMgr instance = ArcheryGameMgr.instance;
        instance.onRemainCDTimeChg = (Action<long>)Delegate.Combine(instance.onRemainCDTimeChg, new Action<long>(_onRemainCDTimeChg));
        ArcheryGameMgr instance2 = ArcheryGameMgr.instance;
        instance2.onRemainCDTimeDone = (Action)Delegate.Combine(instance2.onRemainCDTimeDone, new Action(_onRemainCDTimeDone));
        ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_ACTIVATE_SKILL, _onActivateSkill);
        ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_END_ACTIVATE_SKILL, _onEndActivateSkill);
        WinMsg.RegisterMsg((WinMsgType)302, _onActivityEnd);
        WinMsg.RegisterMsg((WinMsgType)303, _onActivityClose);
        WinMsg.RegisterMsg((WinMsgType)500, _retTeamAllRemindMsg);
        WinMsg.RegisterMsg((WinMsgType)514, _onGetTeamRemindMsg);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_TARGET_HIT_POS_TIP, _onArcheryTargetHitTip);
        ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_SIGHT_CANCEL, _onArcherySightCancel);
        ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_REWARD_STAGE_ARROW_CHG, _onArcheryRewardStageArrowChg);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_ADD_REWARD_STAGE, _onArcheryAddRewardStage);
        ArcheryGameMgr instance3 = ArcheryGameMgr.instance;
        instance3.onRemainFrozenTimeChg = (Action<long>)Delegate.Combine(instance3.onRemainFrozenTimeChg, new Action<long>(_onRemainFrozenTimeChg));
        ArcheryGameMgr instance4 = ArcheryGameMgr.instance;
        instance4.onRemainFrozenTimeDone = (Action)Delegate.Combine(instance4.onRemainFrozenTimeDone, new Action(_onRemainFrozenTimeDone));
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_TARGET_HIT_PERFECT_TIP, _onArcheryTargetHitPerfectTip);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_GAIN_REWARD_ITEM, _onGainRewardItem);
        ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_SKILL_SELECT_ENEMY_CHG, _onSkillSelectEnemyChg);
        // Invalidates exp, spoils and stage-up callbacks queued during a previous showing.
        _m_lOpSerialize++;
        _m_lLerpSpoilsSerialize++;
        _m_showStageUpRewardSerialize++;
        _m_bShowTeamScoreRank = false;
        _m_bpopUpStageUp = false;
        if (_m_wTgeTeamScore != null)
        {
            _m_wTgeTeamScore.setSelected(_m_bShowTeamScoreRank);
        }
        ALUGUICommon.setGameObjEnable(goHitTarget, isSign: false);
        // The reply arrives as ARCHERY_RET_RANK_SCORE and is drawn by _showScore.
        ModelUtil.archeryComponent.ReqRankScore_209_007();
        // The cancel-area hint is visible only in the TakeAim state. _onStateChange keeps it in
        // sync afterwards.
        ALUGUICommon.setGameObjEnable(goCancleSightAreaTips, ArcheryGameMgr.instance.stateMachine.CurrentStateId == ArcheryGameState.TakeAim);
        CommonActivityInfo commonActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
        // With no team group configured, the method stops here. No stage is started, and the tip
        // containers are not shown.
        if (commonActivityInfo == null || commonActivityInfo.ActivityMainRef == null || commonActivityInfo.ActivityMainRef.team_group_id == 0L)
        {
            return;
        }
        _m_iTeamGroupInfo = NPPlayer.instance.teamComponent.getTeamGroupInfo(commonActivityInfo.ActivityMainRef.team_group_id);
        // A team group exists but the player has no info for it. The message's confirm button
        // queues the default main node.
        if (_m_iTeamGroupInfo == null)
        {
            MesMgr.instance.showOneBtnMes(WCGSingleton<TextTranslate>.instance.getLanguage("#1_team_noTeam3_tip"), WCGSingleton<TextTranslate>.instance.getLanguage("#1_confirm"), delegate
            {
                NPGUIQueueMgr.instance.AddNode(GQueueMainNodeDefault.instance);
            });
            return;
        }
        // The custom parameter must be a boxed long stage instance id. A boxed int fails the `is
        // long` test and skips the whole start block.
        if (_customParam != null && _customParam is long)
        {
            long stageInstanceId = (long)_customParam;
            // The server reply (ARCHERY_START_STAGE) reaches _onRetArcheryStartStage, which
            // redraws the HUD and starts the game.
            ModelUtil.archeryComponent.ReqStartStage_209_008(stageInstanceId);
            ArcheryStageInstanceRefObj archeryStageInstanceRefObj = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(stageInstanceId);
            if (archeryStageInstanceRefObj != null && !archeryStageInstanceRefObj.is_reward_stage)
            {
                ArcheryStageRefObj result = null;
                // Finds the stage whose normal instance is this one. The first match wins.
                // Reward-stage instances skip the banner entirely.
                foreach (ArcheryStageRefObj current in HotfixRefdataCoreMgr.instance.archeryStageCore.refList)
                {
                    if (current.normal_stage_ins_id == stageInstanceId)
                    {
                        result = current;
                        break;
                    }
                }
                if (result != null)
                {
                    // The first entry to a level is recorded in the account settings and shows the
                    // new-stage banner with the stage's localized name. Later entries show the
                    // generic enter banner.
                    if (!HotfixAccountSettingMgr.instance.hotfixAccountSetting.isArcheryStageEnter(result.level))
                    {
                        HotfixAccountSettingMgr.instance.hotfixAccountSetting.addArcheryStageEnter(result.level);
                        string content = WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_enterStage_str", WCGSingleton<TextTranslate>.instance.getLanguage(result.name));
                        if (_m_enterNewStage != null)
                        {
                            _m_enterNewStage.setContent(content);
                            _m_enterNewStage.setInfoAndShowWnd(delegate
                            {
                                _m_enterNewStage.hideWnd();
                            });
                        }
                    }
                    else
                    {
                        _m_enterStagePrefab.setInfoAndShowWnd(delegate
                        {
                            _m_enterStagePrefab.hideWnd();
                        });
                    }
                }
            }
        }
        if (_m_wTipContainer != null)
        {
            _m_wTipContainer.showWnd();
        }
        if (_m_wRightTipContainer != null)
        {
            _m_wRightTipContainer.showWnd();
        }
        // _refreshAll true makes refreshTeamRedTip ignore the type argument, so
        // default(ETeamRedTipType) is only a placeholder value.
        refreshTeamRedTip(_m_iTeamGroupInfo.teamGroupId, default(ETeamRedTipType), _refreshAll: true);
    }

    /// <summary>
    /// Undoes _onShowWnd: removes all subscriptions, kills tweens, bumps the serials and resets the
    /// game manager. It returns pooled tip and sight windows, discards effects, hides the countdown
    /// and hides the child windows. It iterates _m_dTipWndCacheMap without a null check, so it
    /// relies on _onWndInitDoneMG having created the map.
    /// </summary>
    protected override void _onHideWndMG()
    {
        GTDAddsceneArchery.instance.onSightPosChg -= _onSightPosChg;
        GTDAddsceneArcheryRewardStage.instance.onSightPosChg -= _onSightPosChg;
        GTDAddsceneArchery.instance.onUnPress -= _onSightDone;
        GTDAddsceneArcheryRewardStage.instance.onUnPress -= _onSightDone;
        ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_SHOOTING_START, _onArcheryShootingStart);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_SHOOTING_DONE, _onArcheryShootingDone);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_TARGET_RET, _onRetArcheryHitTarget);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_SPOILS_CHG, _onArcherySpoilsChg);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_DRAW_SPOILS_REWARD, _onArcheryDrawSpoilsReward);
        ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_RET_RANK_SCORE, _onArcheryRetRankScore);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_SKILL_CHG, _onArcherySkillChg);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_STEP_CHG, _onArcheryStepChg);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_TARGET_FIRE_FLY_TIPS, _onArcheryTargetFireFlyTips);
        NPPlayer.instance.lazyCdComp.onCountChg -= _onPlayerLazyCDCountChg;
        NPPlayer.instance.lazyCdComp.onCDChg -= _onPlayerLazyCDChg;
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_TARGET_ADD, _onArcheryAddTarget);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_TARGET_REMOVE, _onArcheryRemoveTarget);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_START_STAGE, _onRetArcheryStartStage);
        StateMachine stateMachine = ArcheryGameMgr.instance.stateMachine;
        stateMachine.OnStateChange = (Action<int, int>)Delegate.Remove(stateMachine.OnStateChange, new Action<int, int>(_onStateChange));
        ArcheryGameMgr instance = ArcheryGameMgr.instance;
        instance.onRemainCDTimeChg = (Action<long>)Delegate.Remove(instance.onRemainCDTimeChg, new Action<long>(_onRemainCDTimeChg));
        ArcheryGameMgr instance2 = ArcheryGameMgr.instance;
        instance2.onRemainCDTimeDone = (Action)Delegate.Remove(instance2.onRemainCDTimeDone, new Action(_onRemainCDTimeDone));
        ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_ACTIVATE_SKILL, _onActivateSkill);
        ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_END_ACTIVATE_SKILL, _onEndActivateSkill);
        WinMsg.UnregisterMsg((WinMsgType)302, _onActivityEnd);
        WinMsg.UnregisterMsg((WinMsgType)303, _onActivityClose);
        WinMsg.UnregisterMsg((WinMsgType)500, _retTeamAllRemindMsg);
        WinMsg.UnregisterMsg((WinMsgType)514, _onGetTeamRemindMsg);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_TARGET_HIT_POS_TIP, _onArcheryTargetHitTip);
        ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_SIGHT_CANCEL, _onArcherySightCancel);
        ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_REWARD_STAGE_ARROW_CHG, _onArcheryRewardStageArrowChg);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_ADD_REWARD_STAGE, _onArcheryAddRewardStage);
        ArcheryGameMgr instance3 = ArcheryGameMgr.instance;
        instance3.onRemainFrozenTimeChg = (Action<long>)Delegate.Remove(instance3.onRemainFrozenTimeChg, new Action<long>(_onRemainFrozenTimeChg));
        ArcheryGameMgr instance4 = ArcheryGameMgr.instance;
        instance4.onRemainFrozenTimeDone = (Action)Delegate.Remove(instance4.onRemainFrozenTimeDone, new Action(_onRemainFrozenTimeDone));
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_TARGET_HIT_PERFECT_TIP, _onArcheryTargetHitPerfectTip);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_GAIN_REWARD_ITEM, _onGainRewardItem);
        ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_SKILL_SELECT_ENEMY_CHG, _onSkillSelectEnemyChg);
        WinMsg.UnregisterMsg((WinMsgType)519, _onRedTipChg);
        if (_m_tweenContainer != null)
        {
            _m_tweenContainer.killAllDoTween();
        }
        _m_lOpSerialize++;
        _m_lLerpSpoilsSerialize++;
        _m_showStageUpRewardSerialize++;
        _m_bShowTeamScoreRank = false;
        if (_m_wTgeTeamScore != null)
        {
            _m_wTgeTeamScore.setSelected(_m_bShowTeamScoreRank);
        }
        // Resets the shared ArcheryGameMgr state, so the next showing starts a fresh game through
        // startGame.
        ArcheryGameMgr.instance.resetGame();
        if (_m_lNumTipWndList != null)
        {
            _m_lNumTipWndList.Clear();
        }
        // Returns every tip window each pool lent out, including ones whose return timer has not
        // fired yet.
        foreach (GCommonNumTipWndCache value in _m_dTipWndCacheMap.Values)
        {
            if (value != null)
            {
                value.pushAllBackItem();
            }
        }
        // Each shown sight marker goes back to its pool before the list is cleared, so none are
        // lost when the window reopens.
        if (_m_sightItemList != null)
        {
            for (int i = 0; i < _m_sightItemList.Count; i++)
            {
                _pushSightItem(_m_sightItemList[i]);
            }
            _m_sightItemList.Clear();
        }
        if (_m_sfxList != null)
        {
            foreach (UISfxObj sfx in _m_sfxList)
            {
                sfx.discard();
            }
            _m_sfxList.Clear();
        }
        // Cleared before _hideCountDownTime so hiding does not run the reward-stage countdown
        // callback. That callback would re-enable rollback and input and play the reward-stage
        // effect.
        _m_dCountdownDoneAction = null;
        _hideCountDownTime();
        _m_bpopUpStageUp = false;
        if (_m_wTipContainer != null)
        {
            _m_wTipContainer.hideWnd();
        }
        _disCardFullSceneSfx();
        if (_m_wRightTipContainer != null)
        {
            _m_wRightTipContainer.hideWnd();
        }
        if (_m_enterStagePrefab != null)
        {
            _m_enterStagePrefab.hideWnd();
        }
        if (_m_enterNewStage != null)
        {
            _m_enterNewStage.hideWnd();
        }
    }

    /// <summary>
    /// Soft reset. It bumps the serials to cancel pending lerps and popups, resets the child
    /// windows and releases the skill icon texture and hit image, while keeping the pools for
    /// reuse.
    /// </summary>
    protected override void _onReset()
    {
        _m_lOpSerialize++;
        _m_lLerpSpoilsSerialize++;
        _m_showStageUpRewardSerialize++;
        if (_m_wTgeTeamScore != null)
        {
            _m_wTgeTeamScore.resetWnd();
        }
        if (_m_wSkillIconWnd != null)
        {
            _m_wSkillIconWnd.discardTexture();
        }
        if (texHitImage != null)
        {
            texHitImage.texture = null;
        }
        if (_m_wTipContainer != null)
        {
            _m_wTipContainer.resetWnd();
        }
        if (_m_wRightTipContainer != null)
        {
            _m_wRightTipContainer.resetWnd();
        }
        if (_m_enterStagePrefab != null)
        {
            _m_enterStagePrefab.resetWnd();
        }
        if (_m_enterNewStage != null)
        {
            _m_enterNewStage.resetWnd();
        }
    }

    /// <summary>
    /// Final teardown. It kills tweens, bumps the serials, discards every pool, child window and
    /// effect, and nulls their fields. The window cannot be shown again without re-running
    /// _onWndInitDoneMG.
    /// </summary>
    protected override void _onDiscard()
    {
        if (_m_tweenContainer != null)
        {
            _m_tweenContainer.killAllDoTween();
        }
        _m_lOpSerialize++;
        _m_lLerpSpoilsSerialize++;
        _m_showStageUpRewardSerialize++;
        if (_m_wTgeTeamScore != null)
        {
            _m_wTgeTeamScore.discard();
        }
        _m_wTgeTeamScore = null;
        if (_m_dTipWndCacheMap != null)
        {
            foreach (GCommonNumTipWndCache value in _m_dTipWndCacheMap.Values)
            {
                if (value != null)
                {
                    value.discard();
                }
            }
            _m_dTipWndCacheMap.Clear();
        }
        if (_m_lNumTipWndList != null)
        {
            _m_lNumTipWndList.Clear();
            _m_lNumTipWndList = null;
        }
        if (_m_wSkillIconWnd != null)
        {
            _m_wSkillIconWnd.discard();
        }
        _m_wSkillIconWnd = null;
        if (_m_sightItemCache != null)
        {
            _m_sightItemCache.discard();
        }
        _m_sightItemCache = null;
        if (_m_sightItemList != null)
        {
            _m_sightItemList.Clear();
            _m_sightItemList = null;
        }
        if (texHitImage != null)
        {
            texHitImage.texture = null;
        }
        if (_m_sfxList != null)
        {
            foreach (UISfxObj sfx in _m_sfxList)
            {
                sfx.discard();
            }
            _m_sfxList.Clear();
            _m_sfxList = null;
        }
        _m_dCountdownDoneAction = null;
        if (_m_wTipContainer != null)
        {
            _m_wTipContainer.discard();
        }
        _m_wTipContainer = null;
        _disCardFullSceneSfx();
        if (_m_wRightTipContainer != null)
        {
            _m_wRightTipContainer.discard();
        }
        _m_wRightTipContainer = null;
        if (_m_enterStagePrefab != null)
        {
            _m_enterStagePrefab.discard();
        }
        _m_enterStagePrefab = null;
        if (_m_enterNewStage != null)
        {
            _m_enterNewStage.discard();
        }
        _m_enterNewStage = null;
    }

    /// <summary>
    /// Binds every widget by property name on the skin and reads the tuning values, then wires
    /// buttons and builds the pools and child windows. It also reads the reticle rest position, so
    /// rectTransSight must be present. Show, hide and the handlers all assume this ran first.
    /// </summary>
    protected override void _onWndInitDoneMG()
    {
        base._onWndInitDoneMG();
        goSight = base.wnd.GetSingleProperty("goSight") as GameObject;
        rectTransSight = base.wnd.GetSingleProperty("rectTransSight") as RectTransform;
        goSpoilsValue = base.wnd.GetSingleProperty("goSpoilsValue") as GameObject;
        textSpoilsValue = base.wnd.GetSingleProperty("textSpoilsValue") as TextEx;
        sldSpoils = base.wnd.GetSingleProperty("sldSpoils") as Slider;
        btnSpoilsDrawReward = base.wnd.GetSingleProperty("btnSpoilsDrawReward") as GameObject;
        txtArrowCount = base.wnd.GetSingleProperty("txtArrowCount") as TextEx;
        txtRemainTime = base.wnd.GetSingleProperty("txtRemainTime") as TextEx;
        btnAddArrow = base.wnd.GetSingleProperty("btnAddArrow") as GameObject;
        txtMyScore = base.wnd.GetSingleProperty("txtMyScore") as TextEx;
        tgeScoreRank = base.wnd.GetSingleProperty("tgeScoreRank") as GGUIMonoCommonTab;
        txtMyRank = base.wnd.GetSingleProperty("txtMyRank") as TextEx;
        txtTeamScore = base.wnd.GetSingleProperty("txtTeamScore") as TextEx;
        txtTeamRank = base.wnd.GetSingleProperty("txtTeamRank") as TextEx;
        txtStageName = base.wnd.GetSingleProperty("txtStageName") as TextEx;
        sldStageProgress = base.wnd.GetSingleProperty("sldStageProgress") as Slider;
        txtStageProgress = base.wnd.GetSingleProperty("txtStageProgress") as TextEx;
        goStepMaxShow = base.wnd.GetSingleProperty("goStepMaxShow") as GameObject;
        goStepMaxHide = base.wnd.GetSingleProperty("goStepMaxHide") as GameObject;
        btnTeamSkill = base.wnd.GetSingleProperty("btnTeamSkill") as GameObject;
        sldTeamSkillEnergy = base.wnd.GetSingleProperty("sldTeamSkillEnergy") as Slider;
        sldTeamSkillCD = base.wnd.GetSingleProperty("sldTeamSkillCD") as Slider;
        goTeamSkillEnergyFullShow = base.wnd.GetSingleProperty("goTeamSkillEnergyFullShow") as GameObject;
        txtCanUseSkillTimes = base.wnd.GetSingleProperty("txtCanUseSkillTimes") as TextEx;
        imgSkill = base.wnd.GetSingleProperty("imgSkill") as Image;
        goNoSkillShow = base.wnd.GetSingleProperty("goNoSkillShow") as GameObject;
        btnRewardStage = base.wnd.GetSingleProperty("btnRewardStage") as GameObject;
        rewardStageGrayCtrl = base.wnd.GetSingleProperty("rewardStageGrayCtrl") as Image;
        goRewardStage = base.wnd.GetSingleProperty("goRewardStage") as RectTransform;
        rewardStageAnim = base.wnd.GetSingleProperty("rewardStageAnim") as Animation;
        rectTipCacheParent = base.wnd.GetSingleProperty("rectTipCacheParent") as RectTransform;
        rectTipParent = base.wnd.GetSingleProperty("rectTipParent") as RectTransform;
        goTipDefaultPos = base.wnd.GetSingleProperty("goTipDefaultPos") as GameObject;
        monoSightItem = base.wnd.GetSingleProperty("monoSightItem") as GUIMonoSkin;
        rectSightCache = base.wnd.GetSingleProperty("rectSightCache") as RectTransform;
        rectSightParent = base.wnd.GetSingleProperty("rectSightParent") as RectTransform;
        goSkillActivateTips = base.wnd.GetSingleProperty("goSkillActivateTips") as GameObject;
        txtSkillActivateTips = base.wnd.GetSingleProperty("txtSkillActivateTips") as TextEx;
        goHitTarget = base.wnd.GetSingleProperty("goHitTarget") as GameObject;
        texHitImage = base.wnd.GetSingleProperty("texHitImage") as RawImage;
        goHitHeadShow = base.wnd.GetSingleProperty("goHitHeadShow") as GameObject;
        rectCancleSightArea = base.wnd.GetSingleProperty("rectCancleSightArea") as RectTransform;
        goCancleSightAreaTips = base.wnd.GetSingleProperty("goCancleSightAreaTips") as GameObject;
        gofullScreenMask = base.wnd.GetSingleProperty("gofullScreenMask") as GameObject;
        rwardstageBtnContent = base.wnd.GetSingleProperty("rwardstageBtnContent") as TextEx;
        reticleAnimation = base.wnd.GetSingleProperty("reticleAnimation") as Animation;
        rectSfxSpoilsRoot = base.wnd.GetSingleProperty("rectSfxSpoilsRoot") as RectTransform;
        rectSfxSkillRoot = base.wnd.GetSingleProperty("rectSfxSkillRoot") as RectTransform;
        btnReturn = base.wnd.GetSingleProperty("btnReturn") as GameObject;
        goTimeCountDown = base.wnd.GetSingleProperty("goTimeCountDown") as GameObject;
        txtTime = base.wnd.GetSingleProperty("txtTime") as TextEx;
        timeCountdownAnim = base.wnd.GetSingleProperty("timeCountdownAnim") as Animation;
        timeCountdownPos = base.wnd.GetSingleProperty("timeCountdownPos") as RectTransform;
        txtFrozenSkillRemainTime = base.wnd.GetSingleProperty("txtFrozenSkillRemainTime") as TextEx;
        sldFrozenSkillRemainTime = base.wnd.GetSingleProperty("sldFrozenSkillRemainTime") as Slider;
        goSkillTimeRemain = base.wnd.GetSingleProperty("goSkillTimeRemain") as GameObject;
        txtHitFeatureName = base.wnd.GetSingleProperty("txtHitFeatureName") as TextEx;
        monoTipContainer = base.wnd.GetSingleProperty("monoTipContainer") as GUIMonoSkin;
        monoRightTipContainer = base.wnd.GetSingleProperty("monoRightTipContainer") as GUIMonoSkin;
        parentSfxFullScene = base.wnd.GetSingleProperty("parentSfxFullScene") as RectTransform;
        monoEnterStagePrefab = base.wnd.GetSingleProperty("monoEnterStagePrefab") as GUIMonoSkin;
        btnChat = base.wnd.GetSingleProperty("btnChat") as GameObject;
        txtChatRedTip = base.wnd.GetSingleProperty("txtChatRedTip") as TextEx;
        goChatRedTip = base.wnd.GetSingleProperty("goChatRedTip") as GameObject;
        monoEnterNewStage = base.wnd.GetSingleProperty("monoEnterNewStage") as GUIMonoSkin;
        // Array properties are fetched with their element type and cast to the typed array.
        noArrowShowList = (GameObject[])base.wnd.GetMultipleProperty("noArrowShowList", typeof(GameObject));
        noArrowHideList = (GameObject[])base.wnd.GetMultipleProperty("noArrowHideList", typeof(GameObject));
        rewardstagegrayctrl = (Image[])base.wnd.GetMultipleProperty("rewardstagegrayctrl", typeof(Image));
        scoreUpTipTmpList = (GGUIMonoCommonNumTip[])base.wnd.GetMultipleProperty("scoreUpTipTmpList", typeof(GGUIMonoCommonNumTip));
        normalStageShow = (GameObject[])base.wnd.GetMultipleProperty("normalStageShow", typeof(GameObject));
        rewardStageShow = (GameObject[])base.wnd.GetMultipleProperty("rewardStageShow", typeof(GameObject));
        sfxRewardStageId = base.wnd.GetSingleIntProperty("sfxRewardStageId");
        exp_lerp_speed = base.wnd.GetSingleFloatProperty("exp_lerp_speed");
        skill_lerp_speed = base.wnd.GetSingleFloatProperty("skill_lerp_speed");
        rewardStageBtnAnimName = base.wnd.GetSingleStringProperty("rewardStageBtnAnimName");
        reticleAnimName = base.wnd.GetSingleStringProperty("reticleAnimName");
        reticleAnimName2 = base.wnd.GetSingleStringProperty("reticleAnimName2");
        _m_tweenContainer = new TweenContainer();
        // Click handlers for the six buttons. isForceDotween is false for each.
        MGUtil.combineBtnClick(btnAddArrow, _onClickAddArrowButton, isForceDotween: false);
        MGUtil.combineBtnClick(btnTeamSkill, _onClickTeamSkillButton, isForceDotween: false);
        MGUtil.combineBtnClick(btnSpoilsDrawReward, _onClickSpoilsDrawRewardButton, isForceDotween: false);
        MGUtil.combineBtnClick(btnRewardStage, _onClickRewardStagetButton, isForceDotween: false);
        MGUtil.combineBtnClick(btnReturn, _onClickReturnButton, isForceDotween: false);
        MGUtil.combineBtnClick(btnChat, _onClickChat, isForceDotween: false);
        if (tgeScoreRank != null)
        {
            // The rank toggle starts off. Its click handler flips the state itself in
            // _onClickTeamScoreRankToggle.
            _m_wTgeTeamScore = new GGUIWndCommonTab(tgeScoreRank);
            _m_wTgeTeamScore.setSelected(_isOn: false);
            _m_wTgeTeamScore.onClickTab = (Action<GGUIWndCommonTab>)Delegate.Combine(_m_wTgeTeamScore.onClickTab, new Action<GGUIWndCommonTab>(_onClickTeamScoreRankToggle));
        }
        // Rest position of the reticle. The last position starts equal to it, so the first drag
        // plays the show animation.
        _m_defaultReticlePos = rectTransSight.anchoredPosition;
        _m_lastReticlePos = _m_defaultReticlePos;
        _m_lOpSerialize = 0L;
        _m_lLerpSpoilsSerialize = 0L;
        _m_showStageUpRewardSerialize = 0L;
        _m_lNumTipWndList = new List<GGUIWndCommonNumTip>();
        _m_sightItemList = new List<GGUIWndArcherySightItem>();
        _m_dTipWndCacheMap = new Dictionary<int, GCommonNumTipWndCache>();
        // One pool per non-null template, keyed by the template's index. For templates [A, null,
        // B] the keys are 0 and 2, and _popNumTip for type 1 returns null, so no tip is shown.
        if (scoreUpTipTmpList != null)
        {
            GGUIMonoCommonNumTip gGUIMonoCommonNumTip = null;
            GCommonNumTipWndCache gCommonNumTipWndCache = null;
            for (int i = 0; i < scoreUpTipTmpList.Length; i++)
            {
                gGUIMonoCommonNumTip = scoreUpTipTmpList[i];
                if (!(gGUIMonoCommonNumTip == null))
                {
                    gCommonNumTipWndCache = new GCommonNumTipWndCache(rectTipCacheParent, 0, 5);
                    gCommonNumTipWndCache.init(gGUIMonoCommonNumTip);
                    _m_dTipWndCacheMap[i] = gCommonNumTipWndCache;
                }
            }
        }
        if (imgSkill != null)
        {
            _m_wSkillIconWnd = new GuiWndSprite(imgSkill);
        }
        if (monoSightItem != null)
        {
            _m_sightItemCache = new GGUIWndArcherySightItemCache(rectSightCache, 0, 3);
            _m_sightItemCache.init(monoSightItem);
        }
        if (monoTipContainer != null)
        {
            _m_wTipContainer = new GUIWndArcheryShowTipConatainer(monoTipContainer);
        }
        if (monoRightTipContainer != null)
        {
            _m_wRightTipContainer = new GUIWndArcheryShowTipConatainer(monoRightTipContainer);
        }
        // Cooldown slider denominator. A configured 0 or negative value falls back to 3000 ms.
        _m_maxCD = ((HotfixRefdataCoreMgr.instance.archeryGameCore.team_skill_cd_ms > 0) ? HotfixRefdataCoreMgr.instance.archeryGameCore.team_skill_cd_ms : 3000);
        ALUGUICommon.setGameObjEnable(gofullScreenMask, isSign: false);
        // Converts ms to seconds for MGTask.doInUpdate; for example 1500 ms becomes 1.5 s.
        _m_hit_feature_duration = (float)HotfixRefdataCoreMgr.instance.archeryGameCore.hit_feature_duration_ms / 1000f;
        if (rwardstageBtnContent != null)
        {
            _m_origColor = rwardstageBtnContent.color;
        }
        _m_sfxList = new List<UISfxObj>();
        _m_dCountdownDoneAction = null;
        ALUGUICommon.setGameObjEnable(txtTime, isSign: false);
        // Both banners are created hidden. _onShowWnd shows one of them when a stage starts.
        if (monoEnterStagePrefab != null)
        {
            _m_enterStagePrefab = new GGUIWndCountdown(monoEnterStagePrefab);
            _m_enterStagePrefab.hideWnd();
        }
        if (monoEnterNewStage != null)
        {
            _m_enterNewStage = new GGUIWndCountdown(monoEnterNewStage);
            _m_enterNewStage.hideWnd();
        }
    }

    /// <summary>
    /// In a reward stage, returns to the game window for the normal stage instance of the current
    /// stage, behind a cloud-bridge transition. Otherwise it rolls the UI queue back one step.
    /// Either way the full-scene effect is discarded.
    /// </summary>
    private void _onClickReturnButton(GameObject _go)
    {
        if (ModelUtil.archeryComponent.isEnterRewardStage())
        {
            if (ModelUtil.archeryComponent.curStageRefObj == null)
            {
                Debug.LogError("当前关卡进度数据错误，确认下数据是否有正常初始化！");
                return;
            }
            long stageInstanceId = ModelUtil.archeryComponent.curStageRefObj.normal_stage_ins_id;
            ArcheryStageInstanceRefObj stageInstanceRef = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(stageInstanceId);
            if (stageInstanceRef == null)
            {
                Debug.LogError("找不到ArcheryStageInstanceRefObj,  id:   " + stageInstanceId);
            }
            else
            {
                GUIAddSceneCloudBridge.instance.showCloudBridge(delegate
                {
                    GTDAddsceneArchery.instance.setArcheryStageInstanceRef(stageInstanceRef);
                    // Reopens this same window asset with the normal instance id as its custom
                    // parameter, which goes through _onShowWnd's start-stage path again.
                    NPGUIQueueMgr.instance.quitCurAndAddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_game", EALUIWndLayer.NORMAL, stageInstanceId, stageInstanceRef.scene_id, null, needShowCloudBridge: true, isQuit: false, needWait: true));
                });
            }
        }
        else
        {
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }
        _disCardFullSceneSfx();
    }

    /// <summary>
    /// The queue node stays enabled only while the activity is running and, inside a reward stage,
    /// while chapter arrows remain. Each failing check sets result to false.
    /// </summary>
    public override bool customNodeEnable
    {
        get
        {
            bool result = true;
            if (!ModelUtil.archeryComponent.checkArcheryActivityStart())
            {
                result = false;
            }
            if (ModelUtil.archeryComponent.isEnterRewardStage() && ModelUtil.archeryComponent.rewardChapterArrowCount == 0L)
            {
                result = false;
            }
            return result;
        }
    }

    /// <summary>
    /// Full redraw from the model. It first may queue the stage-up popup and show pending team
    /// notices, then redraws level and exp, arrows, spoils, the reward stage, the reticle and the
    /// cooldown. Lerps and step changes use it as their completion callback.
    /// </summary>
    private void _refreshWnd()
    {
        _judgePopStageUp();
        if (_m_iTeamGroupInfo != null)
        {
            TeamRemindMsgMgrNew.instance.tryPopAndShowNotice(_m_iTeamGroupInfo.teamGroupId);
        }
        _showCurLevelAndExp();
        _showArrowCount();
        _showCurSpoils();
        _showRewardStage();
        _showNormalSight();
        _showSkillCDSld();
    }

    /// <summary>
    /// Queues the stage-up window when the model says one is due. The payload list is [previous
    /// level, current level]. The level is recorded, and _m_bpopUpStageUp is set for this showing.
    /// The close callback compares the serial captured now with the current one: if it was 7 here
    /// and a hide bumped it to 8 before the popup closed, _popStageUpBoxGet is skipped.
    /// </summary>
    private void _judgePopStageUp()
    {
        if (!ModelUtil.archeryComponent.judgePopStageUp())
        {
            return;
        }
        List<object> list = new List<object>();
        list.Add(ModelUtil.archeryComponent.curStageRefObj.level - 1);
        list.Add(ModelUtil.archeryComponent.curStageRefObj.level);
        _m_bpopUpStageUp = true;
        _m_showStageUpRewardSerialize++;
        long serialize = _m_showStageUpRewardSerialize;
        HotfixAccountSettingMgr.instance.hotfixAccountSetting.addArcheryOldStage(ModelUtil.archeryComponent.curStageRefObj.level);
        NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_reward_stage_up", EALUIWndLayer.TOP, list, 0L, delegate
        {
            if (serialize == _m_showStageUpRewardSerialize)
            {
                _popStageUpBoxGet();
            }
        }, needShowCloudBridge: true, isQuit: false, needWait: false, needCloudBridgeUntilGetData: false));
    }

    /// <summary>
    /// Builds the action that reloads the game window on the current normal stage instance. With no
    /// box id it runs at once. Otherwise the box window gets [boxId, action] and its close clears
    /// the stored box id.
    /// </summary>
    private void _popStageUpBoxGet()
    {
        if (ModelUtil.archeryComponent.curStageRefObj == null)
        {
            return;
        }
        long stageInsId = ModelUtil.archeryComponent.curStageRefObj.normal_stage_ins_id;
        ArcheryStageInstanceRefObj stageInstanceRef = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(stageInsId);
        if (stageInstanceRef == null)
        {
            return;
        }
        Action actInvoke = delegate
        {
            GUIAddSceneCloudBridge.instance.showCloudBridge(delegate
            {
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                GTDAddsceneArchery.instance.setArcheryStageInstanceRef(stageInstanceRef);
                NPGUIQueueMgr.instance.quitCurAndAddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_game", EALUIWndLayer.NORMAL, stageInsId, stageInstanceRef.scene_id, null, needShowCloudBridge: true, isQuit: false, needWait: true));
            });
        };
        if (ModelUtil.archeryComponent.boxId == 0)
        {
            actInvoke();
            return;
        }
        List<object> list = new List<object>();
        list.Add(ModelUtil.archeryComponent.boxId);
        list.Add(actInvoke);
        NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_team_box_open", EALUIWndLayer.TOP, list, 0L, delegate
        {
            ModelUtil.archeryComponent.clearStageUpBoxId();
        }, needShowCloudBridge: true, isQuit: false, needWait: false));
    }

    /// <summary>
    /// The plain reticle is hidden only while the unfailing-shoot skill is the active skill. Sight
    /// markers take its place then.
    /// </summary>
    private void _showNormalSight()
    {
        ALUGUICommon.setGameObjEnable(rectTransSight, ArcheryGameMgr.instance.activateSkillId != HotfixConst.ARCHERY_SKILL_UNFAILING_SHOOT_ID);
    }

    private void _showSkillCDSld()
    {
        _setSkillCDSld(ArcheryGameMgr.instance.remainCDTimeMs);
    }

    /// <summary>
    /// Remaining cooldown as a fraction of _m_maxCD, clamped; for example 1500 of 3000 ms gives
    /// 0.5.
    /// </summary>
    private void _setSkillCDSld(long _remainCDMs)
    {
        if (sldTeamSkillCD != null)
        {
            sldTeamSkillCD.value = Mathf.Clamp01((float)_remainCDMs / (float)_m_maxCD);
        }
    }

    /// <summary>
    /// At max level -1 is passed as the cap, which _setCurExp reads as "no cap": raw exp is shown
    /// with a full bar.
    /// </summary>
    private void _showCurLevelAndExp()
    {
        if (ModelUtil.archeryComponent.isLevelMax)
        {
            ALUGUICommon.setGameObjEnable(goStepMaxShow, isSign: true);
            ALUGUICommon.setGameObjEnable(goStepMaxHide, isSign: false);
            _setCurLevel(ModelUtil.archeryComponent.level);
            _setCurExp(ModelUtil.archeryComponent.exp, -1L);
            return;
        }
        ALUGUICommon.setGameObjEnable(goStepMaxShow, isSign: false);
        ALUGUICommon.setGameObjEnable(goStepMaxHide, isSign: true);
        _setCurLevel(ModelUtil.archeryComponent.level);
        _setCurExp(ModelUtil.archeryComponent.exp, ModelUtil.archeryComponent.calcCurStageMaxExp());
    }

    private void _setCurLevel(long _level)
    {
        if (base.wnd == null)
        {
            return;
        }
        string text = string.Empty;
        ArcheryStageRefObj archeryStageRefObj = HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(_level);
        if (archeryStageRefObj != null)
        {
            text = WCGSingleton<TextTranslate>.instance.getLanguage(archeryStageRefObj.name);
        }
        ALUGUICommon.setLabelTxt(txtStageName, text);
    }

    /// <summary>
    /// Records the shown exp so later lerps continue from it. A cap of 0 returns early, so nothing
    /// is divided by it. A cap of -1 shows the bare number and a full bar. Otherwise it shows
    /// "exp/max" with the clamped fraction, for example 30/120 gives 0.25.
    /// </summary>
    private void _setCurExp(long _exp, long _maxExp)
    {
        if (base.wnd == null || _maxExp == 0)
        {
            return;
        }
        _m_lWndShowExp = _exp;
        if (_maxExp == -1)
        {
            ALUGUICommon.setLabelTxt(txtStageProgress, _exp);
            ALUGUICommon.setSliderScale(sldStageProgress, 1f);
        }
        else
        {
            ALUGUICommon.setLabelTxt(txtStageProgress, _exp + "/" + _maxExp);
            if (sldStageProgress != null)
            {
                sldStageProgress.value = Mathf.Clamp01((float)_exp / (float)_maxExp);
            }
        }
    }

    /// <summary>
    /// When the window is gone or nothing is added (amount 0 or less), the display is set to 0 and
    /// the callback runs at once. Otherwise the lerp runs from the exp on screen to that value plus
    /// the amount, and calls the callback at the end.
    /// </summary>
    private void _showExpLerp(long _realAddExp, long _maxExp, Action _onDoneAction = null)
    {
        if (null == base.wnd || _realAddExp <= 0)
        {
            _setCurExp(0L, _maxExp);
            if (_onDoneAction != null)
            {
                _onDoneAction();
            }
        }
        else
        {
            // Bumping the token makes any earlier exp lerp stop, because its getter now returns a
            // different value.
            _m_lOpSerialize++;
            long callLerpBegin = _m_lWndShowExp;
            // The lerp also stops once the window is hidden or destroyed. Each step redraws
            // against the same cap.
            MonoTaskLerpLongBySpeed.startLerpTask(() => null == base.wnd || !base.isShow, _m_lOpSerialize, callLerpBegin, callLerpBegin + _realAddExp, (exp_lerp_speed > 0.0001f) ? exp_lerp_speed : 300f, delegate(long _curExp)
            {
                _setCurExp(_curExp, _maxExp);
            }, () => _m_lOpSerialize, _onDoneAction);
        }
    }

    /// <summary>
    /// Reward stages show chapter arrows against the instance's special arrow count, hide the
    /// add-arrow button and force the has-arrows look. Normal stages read lazy-CD counter 6, show
    /// the recovery time and switch the no-arrow objects on a zero count.
    /// </summary>
    private void _showArrowCount()
    {
        long arrowCount = 0L;
        long maxArrowCount = 0L;
        if (ModelUtil.archeryComponent.enterStageInstance != null && ModelUtil.archeryComponent.enterStageInstance.is_reward_stage)
        {
            arrowCount = ModelUtil.archeryComponent.rewardChapterArrowCount;
            maxArrowCount = ModelUtil.archeryComponent.enterStageInstance.special_arrow_num;
            ALUGUICommon.setGameObjEnable(btnAddArrow, isSign: false);
            ALUGUICommon.setGameObjEnable(noArrowShowList, isSign: false);
            ALUGUICommon.setGameObjEnable(noArrowHideList, isSign: true);
        }
        else
        {
            arrowCount = NPPlayer.instance.lazyCdComp.getCountValue(6);
            maxArrowCount = NPPlayer.instance.lazyCdComp.getMaxCountValue(6);
            ALUGUICommon.setGameObjEnable(btnAddArrow, isSign: true);
            _showArrowRecoverRemainTime(NPPlayer.instance.lazyCdComp.getLazyCDInfo(6));
            ALUGUICommon.setGameObjEnable(noArrowShowList, arrowCount == 0);
            ALUGUICommon.setGameObjEnable(noArrowHideList, arrowCount > 0);
        }
        ALUGUICommon.setLabelTxt(txtArrowCount, arrowCount + "/" + maxArrowCount);
    }

    /// <summary>
    /// Ignores a null cooldown info. Otherwise it formats the remaining seconds as h:m:s inside the
    /// localized arrow tip.
    /// </summary>
    private void _showArrowRecoverRemainTime(PlayerLazyCDInfo _cdInfo)
    {
        if (_cdInfo == null)
        {
            return;
        }
        ALUGUICommon.setLabelTxt(txtRemainTime, WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_arrowNum_tip", TimeUtil.SecondsToTime_hms(_cdInfo.remainSec), 1));
    }

    private void _showCurSpoils()
    {
        _setCurSpoilsItems(ModelUtil.archeryComponent.spoilsItemCount);
        _setCurSpoilsValues(ModelUtil.archeryComponent.spoilsValue);
    }

    /// <summary>
    /// Shows the item count and hides the spoils badge when the count is zero or below.
    /// </summary>
    private void _setCurSpoilsItems(long _itemCount)
    {
        if (!(base.wnd == null))
        {
            ALUGUICommon.setLabelTxt(textSpoilsValue, _itemCount);
            ALUGUICommon.setGameObjEnable(goSpoilsValue, _itemCount > 0);
        }
    }

    /// <summary>
    /// Records the shown value and sets the bar scale to 1 minus the fill fraction; with a cost of
    /// 100, a value of 30 gives 0.7.
    /// </summary>
    private void _setCurSpoilsValues(long _value)
    {
        if (!(base.wnd == null))
        {
            _m_lWndShowSpoilsValue = _value;
            ALUGUICommon.setSliderScale(sldSpoils, 1f - Mathf.Clamp01((float)_value / (float)HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.spils_cost));
        }
    }

    /// <summary>
    /// Same pattern as _showExpLerp, with its own token and a fixed speed of 0.01. A non-positive
    /// amount sets the shown value to 0, which _onArcherySpoilsChg uses on purpose to empty the bar
    /// after a full item.
    /// </summary>
    private void _showSpoilsValueLerp(long _realAddValue, Action _onDoneAction = null)
    {
        if (null == base.wnd || _realAddValue <= 0)
        {
            _setCurSpoilsValues(0L);
            if (_onDoneAction != null)
            {
                _onDoneAction();
            }
        }
        else
        {
            _m_lLerpSpoilsSerialize++;
            long callLerpBegin = _m_lWndShowSpoilsValue;
            MonoTaskLerpLongBySpeed.startLerpTask(() => null == base.wnd || !base.isShow, _m_lLerpSpoilsSerialize, callLerpBegin, callLerpBegin + _realAddValue, 0.01f, delegate(long _curValue)
            {
                _setCurSpoilsValues(_curValue);
            }, () => _m_lLerpSpoilsSerialize, _onDoneAction);
        }
    }

    /// <summary>
    /// Splits team energy into whole uses and a remainder. With a limit of 100 and 250 energy, the
    /// label reads 2, the slider 0.5, and the full-energy marker is on. The integer division needs
    /// skill_energy_limit to be non-zero. The icon shows only when the skill id has a config entry.
    /// </summary>
    private void _showSkill()
    {
        _m_canUseSkillTimes = ModelUtil.archeryComponent.skillEnergyValue / HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.skill_energy_limit;
        _m_curShowSkillEnergy = ModelUtil.archeryComponent.skillEnergyValue % HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.skill_energy_limit;
        ALUGUICommon.setLabelTxt(txtCanUseSkillTimes, _m_canUseSkillTimes);
        ALUGUICommon.setSliderScale(sldTeamSkillEnergy, Mathf.Clamp01((float)_m_curShowSkillEnergy / (float)HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.skill_energy_limit));
        ALUGUICommon.setGameObjEnable(goTeamSkillEnergyFullShow, _m_canUseSkillTimes > 0);
        if (_m_wSkillIconWnd != null)
        {
            ArcherySkillRefObj archerySkillRefObj = HotfixRefdataCoreMgr.instance.archerySkillCore.getRef(ModelUtil.archeryComponent.skillId);
            if (archerySkillRefObj != null)
            {
                _m_wSkillIconWnd.showWnd();
                _m_wSkillIconWnd.setTexture(archerySkillRefObj.icon);
            }
            else
            {
                _m_wSkillIconWnd.hideWnd();
            }
        }
        ALUGUICommon.setGameObjEnable(goNoSkillShow, ModelUtil.archeryComponent.skillId == 0L);
        ALUGUICommon.setGameObjEnable(goSkillActivateTips, ArcheryGameMgr.instance.curActivateSkill != null);
        if (ArcheryGameMgr.instance.curActivateSkill != null)
        {
            string language = WCGSingleton<TextTranslate>.instance.getLanguage(ArcheryGameMgr.instance.curActivateSkill.name);
            ALUGUICommon.setLabelTxt(txtSkillActivateTips, WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_usingskill_tip", language));
        }
    }

    /// <summary>
    /// Reacts only while the freeze skill is active and has at least one argument. Argument 0 is
    /// the slider denominator, and the label rounds up to whole seconds, so 1200 ms shows 2.
    /// </summary>
    private void _onRemainFrozenTimeChg(long _remainTimeMs)
    {
        if (ArcheryGameMgr.instance.curActivateSkill != null && ArcheryGameMgr.instance.curActivateSkill.id == HotfixConst.ARCHERY_SKILL_FREEZE_ID && ArcheryGameMgr.instance.curActivateSkill.skill_args != null && ArcheryGameMgr.instance.curActivateSkill.skill_args.Count >= 1)
        {
            ALUGUICommon.setGameObjEnable(goSkillTimeRemain, isSign: true);
            if (sldFrozenSkillRemainTime != null)
            {
                sldFrozenSkillRemainTime.value = Mathf.Clamp01((float)_remainTimeMs / (float)ArcheryGameMgr.instance.curActivateSkill.skill_args[0]);
            }
            ALUGUICommon.setLabelTxt(txtFrozenSkillRemainTime, (long)Math.Ceiling((float)_remainTimeMs / 1000f));
        }
    }

    /// <summary>
    /// Hides the frozen-time widget when the freeze timer ends, whatever skill is active.
    /// </summary>
    private void _onRemainFrozenTimeDone()
    {
        ALUGUICommon.setGameObjEnable(goSkillTimeRemain, isSign: false);
    }

    /// <summary>
    /// Labels the player's score with the name of the team group's rank item (empty when there is
    /// no group config), then fills rank and team values from the model.
    /// </summary>
    private void _showScore()
    {
        if (!(base.wnd == null))
        {
            string empty = string.Empty;
            TeamGroupRefObj teamGroupRefByActivityId = GRefdataCoreMgr.instance.getTeamGroupRefByActivityId(HotfixConst.ARCHERY_ACTIVITY_ID);
            if (teamGroupRefByActivityId != null)
            {
                empty = NPGCommon.getItemName(teamGroupRefByActivityId.rank_item);
            }
            ALUGUICommon.setLabelTxt(txtMyScore, WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_score_tip", empty, ModelUtil.archeryComponent.myScore));
            ALUGUICommon.setLabelTxt(txtMyRank, ModelUtil.archeryComponent.myRank);
            ALUGUICommon.setLabelTxt(txtTeamScore, ModelUtil.archeryComponent.teamScore);
            ALUGUICommon.setLabelTxt(txtTeamRank, ModelUtil.archeryComponent.teamRank);
        }
    }

    /// <summary>
    /// Walks backwards so removals don't shift unvisited indexes. It drops markers whose enemy
    /// reached its select fix time or has no unit or object, then adds one for each locked enemy.
    /// _addSightWnd skips enemies that already have a marker.
    /// </summary>
    private void _showSkillSight()
    {
        GGUIWndArcherySightItem gGUIWndArcherySightItem = null;
        for (int i = _m_sightItemList.Count - 1; i >= 0; i--)
        {
            gGUIWndArcherySightItem = _m_sightItemList[i];
            if (gGUIWndArcherySightItem != null && ((gGUIWndArcherySightItem.enemyUnit != null && gGUIWndArcherySightItem.enemyUnit.reachSkillSelectFixTime()) || gGUIWndArcherySightItem.enemyUnit == null || gGUIWndArcherySightItem.enemyUnit.go == null))
            {
                _removeSightWnd(gGUIWndArcherySightItem);
            }
        }
        for (int j = 0; j < ArcheryGameMgr.instance.lockEnemyUnitList.Count; j++)
        {
            ArcheryGameUnitEnemy archeryGameUnitEnemy = ArcheryGameMgr.instance.lockEnemyUnitList[j];
            if (archeryGameUnitEnemy != null)
            {
                _addSightWnd(archeryGameUnitEnemy);
            }
        }
    }

    /// <summary>
    /// Turns the raw screen point into local coordinates of the reticle's parent, using the UI
    /// camera.
    /// </summary>
    private void _onSightPosChg(Vector2 _screenPos)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransSight.parent as RectTransform, _screenPos, WCGSingleton<MGGame>.instance.mainCamera.uiCamera, out var localPoint);
        _setReticlePos(localPoint);
    }

    /// <summary>
    /// The show animation plays only when the previous position was the rest position. Returning to
    /// rest through _resetSightPos plays nothing, but arms the animation for the next drag.
    /// </summary>
    private void _setReticlePos(Vector2 _uiPos)
    {
        if (_m_defaultReticlePos == _m_lastReticlePos)
        {
            _playShowReticleAnim(reticleAnimName);
        }
        ALUGUICommon.setUIPos(rectTransSight, _uiPos);
        _m_lastReticlePos = _uiPos;
    }

    /// <summary>
    /// Releasing inside the cancel rectangle cancels the aim. Anywhere else it sends the
    /// confirm-shooting message with the release point.
    /// </summary>
    private void _onSightDone(Vector2 _screenPos)
    {
        if (_isInCancelRect(_screenPos))
        {
            ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_SIGHT_CANCEL);
        }
        else
        {
            ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_CONFIRM_SHOOTING, _screenPos);
        }
    }

    private void _resetSightPos()
    {
        _setReticlePos(_m_defaultReticlePos);
    }

    /// <summary>
    /// Tweens linearly from the reticle's current local position to the target, passing each step
    /// through _setReticlePos so the last position is tracked. With no tween container, nothing
    /// moves and _onComplete never runs.
    /// </summary>
    private void _doTweenMove(Vector3 _targetPos, float _durationTimeSec, Action _onComplete = null)
    {
        doTweenMoveV = rectTransSight.transform.localPosition;
        if (_m_tweenContainer != null)
        {
            _m_tweenContainer.regDoTween(DOTween.To(() => doTweenMoveV, delegate(Vector3 _v)
            {
                doTweenMoveV = _v;
                _setReticlePos(doTweenMoveV);
            }, _targetPos, _durationTimeSec).SetEase(Ease.Linear).OnComplete(delegate
            {
                if (_onComplete != null)
                {
                    _onComplete();
                }
            }));
        }
    }

    /// <summary>
    /// Hit-tests with the full canvas's world camera, not the UI camera used for dragging.
    /// </summary>
    private bool _isInCancelRect(Vector2 _screenPos)
    {
        return RectTransformUtility.RectangleContainsScreenPoint(rectCancleSightArea, _screenPos, WCGSingleton<MGGame>.instance.mainCamera.fullCanvas.worldCamera);
    }

    /// <summary>
    /// Shows the done message when a reward stage has no arrows left. Its confirm button rolls the
    /// UI back one step.
    /// </summary>
    private void _showRewardStageDoneTip()
    {
        if (ModelUtil.archeryComponent.isEnterRewardStage() && ModelUtil.archeryComponent.rewardChapterArrowCount <= 0)
        {
            MesMgr.instance.showOneBtnMes(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_rewardStage_done_tip"), WCGSingleton<TextTranslate>.instance.getLanguage("#1_confirm"), NPGUIQueueMgr.instance.DoUIRollBackByEsc);
        }
    }

    /// <summary>
    /// Ignores non-positive ids, a missing window and a missing parent. Effects are recorded in the
    /// callback so hide and discard can release them.
    /// </summary>
    private void _showSfx(long _sfxRefId, Transform _parent)
    {
        if (!(_sfxRefId <= 0) && !(base.wnd == null) && !(_parent == null))
        {
            UISfxMgr.instance.playUISfx(_sfxRefId, _parent, delegate(UISfxObj _uiSfxObj)
            {
                if (_uiSfxObj != null)
                {
                    _m_sfxList.Add(_uiSfxObj);
                }
            });
        }
    }

    /// <summary>
    /// Keeps at most one marker per enemy dbId. It takes a pooled window, parents it under
    /// rectSightParent with unit scale and zero position, binds it to the enemy and places it with
    /// the same camera projection SightItemPosFollowTask uses each frame.
    /// </summary>
    private void _addSightWnd(ArcheryGameUnitEnemy _enemyUnit)
    {
        if (_enemyUnit == null || _getSightItemWnd(_enemyUnit.dbId) != null)
        {
            return;
        }
        GGUIWndArcherySightItem gGUIWndArcherySightItem = _popSightItem();
        if (gGUIWndArcherySightItem == null || gGUIWndArcherySightItem.wnd == null)
        {
            return;
        }
        _m_sightItemList.Add(gGUIWndArcherySightItem);
        gGUIWndArcherySightItem.go.transform.SetParent(rectSightParent);
        gGUIWndArcherySightItem.go.transform.localScale = Vector3.one;
        gGUIWndArcherySightItem.go.transform.localPosition = Vector3.zero;
        gGUIWndArcherySightItem.setInfo(_enemyUnit);
        gGUIWndArcherySightItem.showWnd();
        Vector3 pos = _enemyUnit.uiPosFollower.position;
        Vector3 screenPos = global::WCGCameraController.instance.controlCamera.WorldToScreenPoint(pos);
        Vector3 position = (_AALMonoMain.instance as MGMainCameraMono).uiCamera.ScreenToWorldPoint(screenPos);
        gGUIWndArcherySightItem.wnd.transform.position = position;
    }

    /// <summary>
    /// Removes the marker from the shown list and returns it to the pool. A null argument is
    /// ignored.
    /// </summary>
    private void _removeSightWnd(GGUIWndArcherySightItem _itemWnd)
    {
        if (_itemWnd != null)
        {
            _m_sightItemList.Remove(_itemWnd);
            _pushSightItem(_itemWnd);
        }
    }

    private GGUIWndArcherySightItem _popSightItem()
    {
        if (_m_sightItemCache != null)
        {
            return _m_sightItemCache.popItem();
        }
        return null;
    }

    /// <summary>
    /// Returns the marker to the pool. With no pool it only logs.
    /// </summary>
    private void _pushSightItem(GGUIWndArcherySightItem _wndItem)
    {
        if (_wndItem != null)
        {
            if (_m_sightItemCache != null)
            {
                _m_sightItemCache.pushBackCacheItem(_wndItem);
            }
            else
            {
                Debug.LogError("_m_sightItemCache == null");
            }
        }
    }

    /// <summary>
    /// Linear search of the shown markers by enemy dbId. Null is returned when none matches.
    /// </summary>
    private GGUIWndArcherySightItem _getSightItemWnd(long _dbId)
    {
        GGUIWndArcherySightItem gGUIWndArcherySightItem = null;
        for (int i = 0; i < _m_sightItemList.Count; i++)
        {
            gGUIWndArcherySightItem = _m_sightItemList[i];
            if (gGUIWndArcherySightItem != null && gGUIWndArcherySightItem.enemyUnit != null && gGUIWndArcherySightItem.enemyUnit.dbId == _dbId)
            {
                return gGUIWndArcherySightItem;
            }
        }
        return null;
    }

    /// <summary>
    /// Poses the reward-stage button clip at 0f, and _setRewardStageBtnAnimEnd at 1f, without
    /// playing it. All three helpers do nothing when the window, animation or clip name is missing.
    /// </summary>
    private void _setRewardStageBtnAnimBegin()
    {
        if (!(base.wnd == null) && !(rewardStageAnim == null) && !string.IsNullOrEmpty(rewardStageBtnAnimName))
        {
            UnityExtensions.Sample(rewardStageAnim, rewardStageBtnAnimName, 0f);
        }
    }

    private void _setRewardStageBtnAnimEnd()
    {
        if (!(base.wnd == null) && !(rewardStageAnim == null) && !string.IsNullOrEmpty(rewardStageBtnAnimName))
        {
            UnityExtensions.Sample(rewardStageAnim, rewardStageBtnAnimName, 1f);
        }
    }

    private void _playRewardStageBtnAnim()
    {
        if (!(base.wnd == null) && !(rewardStageAnim == null) && !string.IsNullOrEmpty(rewardStageBtnAnimName))
        {
            UnityExtensions.ForcePlay(rewardStageAnim, rewardStageBtnAnimName, 0f);
        }
    }

    /// <summary>
    /// When the clip is already playing, it is stopped, sampled once at normalized time 0 at full
    /// weight and then disabled, so the reticle snaps to the first frame before ForcePlay restarts
    /// it.
    /// </summary>
    private void _playShowReticleAnim(string _animName)
    {
        if (!(reticleAnimation == null) && !string.IsNullOrEmpty(_animName))
        {
            if (reticleAnimation.IsPlaying(_animName))
            {
                AnimationState animationState = reticleAnimation[_animName];
                reticleAnimation.Stop();
                animationState.enabled = true;
                animationState.weight = 1f;
                animationState.normalizedTime = 0f;
                reticleAnimation.Sample();
                animationState.enabled = false;
                animationState.weight = 0f;
            }
            UnityExtensions.ForcePlay(reticleAnimation, _animName, 0f);
        }
    }

    /// <summary>
    /// Returns null when there is no pool for the type, for example a null template slot.
    /// </summary>
    private GGUIWndCommonNumTip _popNumTip(int _tipType)
    {
        if (_m_dTipWndCacheMap.TryGetValue(_tipType, out var value))
        {
            return value.popItem();
        }
        return null;
    }

    /// <summary>
    /// Puts the tip back into the pool of its type. A type with no pool is only logged.
    /// </summary>
    private void _pushNumTip(GGUIWndCommonNumTip _wndItem, int _tipType)
    {
        if (_wndItem != null)
        {
            if (_m_dTipWndCacheMap.TryGetValue(_tipType, out var value))
            {
                value.pushBackCacheItem(_wndItem);
            }
            else
            {
                Debug.LogError("Error~~找不到GCommonNumTipWndCache, _bodyPartId:   " + _tipType);
            }
        }
    }

    /// <summary>
    /// Opens the buy window, passing the arrow item from the general config.
    /// </summary>
    private void _onClickAddArrowButton(GameObject _go)
    {
        NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_buy", EALUIWndLayer.TOP, HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.arrow_common_item, 0L, null, needShowCloudBridge: true, isQuit: false, needWait: false, needCloudBridgeUntilGetData: true));
    }

    /// <summary>
    /// Activates the player's current skill only when the manager allows it.
    /// </summary>
    private void _onClickTeamSkillButton(GameObject _go)
    {
        if (ArcheryGameMgr.instance.isCanActivateSkill(true))
        {
            ArcheryGameMgr.instance.activateSkill(ModelUtil.archeryComponent.skillId);
        }
    }

    /// <summary>
    /// With no spoils items it shows a hint instead of sending the draw request. The reply arrives
    /// as ARCHERY_DRAW_SPOILS_REWARD.
    /// </summary>
    private void _onClickSpoilsDrawRewardButton(GameObject _go)
    {
        if (ModelUtil.archeryComponent.spoilsItemCount == 0)
        {
            _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_noBagReward_tip"));
        }
        else
        {
            ModelUtil.archeryComponent.ReqDrawSpoilsReward_209_006();
        }
    }

    /// <summary>
    /// If a reward stage is already in progress, it asks whether to enter that one. Otherwise it
    /// offers the first id in rewardStageIdList, and returns quietly when that id is 0 or its stage
    /// or instance config is missing. Confirming rolls the UI back and reloads the game window on
    /// the reward instance behind cloud bridges.
    /// </summary>
    private void _onClickRewardStagetButton(GameObject _go)
    {
        if (ModelUtil.archeryComponent.playingRewardStageInstanceId > 0)
        {
            ArcheryStageInstanceRefObj stageInstanceRef = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(ModelUtil.archeryComponent.playingRewardStageInstanceId);
            if (stageInstanceRef == null)
            {
                return;
            }
            Action actInvoke = delegate
            {
                GUIAddSceneCloudBridge.instance.showCloudBridge(delegate
                {
                    NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                    GTDAddsceneArcheryRewardStage.instance.setArcheryStageInstanceRef(stageInstanceRef);
                    NPGUIQueueMgr.instance.quitCurAndAddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_game", EALUIWndLayer.NORMAL, ModelUtil.archeryComponent.playingRewardStageInstanceId, stageInstanceRef.scene_id, null, needShowCloudBridge: true, isQuit: false, needWait: true));
                });
            };
            List<object> list = new List<object>();
            list.Add(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_has_reward_stage_playing"));
            list.Add(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_rewardStageArrow_tip"));
            list.Add(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_close_btn"));
            list.Add(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_enter_stage_btn"));
            // The six entries are passed by position. The fifth is null and the sixth is the enter
            // action. The second path below uses the same layout.
            list.Add(null);
            list.Add(actInvoke);
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_mes_two_btn_two_title", EALUIWndLayer.TOP, list, 0L, null, needShowCloudBridge: true, isQuit: false, needWait: false, needCloudBridgeUntilGetData: true));
        }
        else
        {
            if (ModelUtil.archeryComponent.rewardStageIdList.Count == 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_noRewardStage_tip"));
                return;
            }
            long rewardStageInstanceId = ModelUtil.archeryComponent.rewardStageIdList[0];
            if (rewardStageInstanceId == 0L)
            {
                return;
            }
            ArcheryStageRefObj stageByRewardStageId = ModelUtil.archeryComponent.getStageByRewardStageId(rewardStageInstanceId);
            if (stageByRewardStageId == null)
            {
                return;
            }
            ArcheryStageInstanceRefObj rewardStageInstanceRef = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(rewardStageInstanceId);
            if (rewardStageInstanceRef == null)
            {
                return;
            }
            Action enterAction = delegate
            {
                GUIAddSceneCloudBridge.instance.showCloudBridge(delegate
                {
                    NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                    GTDAddsceneArcheryRewardStage.instance.setArcheryStageInstanceRef(rewardStageInstanceRef);
                    // A second cloud bridge wraps the window switch, inside the first bridge's
                    // callback.
                    GUIAddSceneCloudBridge.instance.showCloudBridge(delegate
                    {
                        NPGUIQueueMgr.instance.quitCurAndAddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_game", EALUIWndLayer.NORMAL, rewardStageInstanceId, rewardStageInstanceRef.scene_id, null, needShowCloudBridge: true, isQuit: false, needWait: true));
                    });
                });
            };
            List<object> mesParams = new List<object>();
            mesParams.Add(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_gain_reward_stage_tips", WCGSingleton<TextTranslate>.instance.getLanguage(stageByRewardStageId.name)));
            mesParams.Add(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_rewardStageArrow_tip"));
            mesParams.Add(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_close_btn"));
            mesParams.Add(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_enter_stage_btn"));
            mesParams.Add(null);
            mesParams.Add(enterAction);
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_mes_two_btn_two_title", EALUIWndLayer.TOP, mesParams, 0L, null, needShowCloudBridge: true, isQuit: false, needWait: false, needCloudBridgeUntilGetData: true));
        }
    }

    /// <summary>
    /// The tab does not toggle itself, so this flips it. Turning it on asks the server for fresh
    /// rank data.
    /// </summary>
    private void _onClickTeamScoreRankToggle(GGUIWndCommonTab _toggle)
    {
        if (!(_toggle == null))
        {
            _toggle.setSelected(!_toggle.isOn);
            _m_bShowTeamScoreRank = _toggle.isOn;
            if (_m_bShowTeamScoreRank)
            {
                ModelUtil.archeryComponent.ReqRankScore_209_007();
            }
        }
    }

    /// <summary>
    /// The reticle is hidden and sent back to rest while an arrow flies. _onArcheryShootingDone
    /// shows it again.
    /// </summary>
    private void _onArcheryShootingStart()
    {
        ALUGUICommon.setGameObjEnable(goSight, isSign: false);
        _resetSightPos();
    }

    private void _onArcheryShootingDone(params object[] _objs)
    {
        _resetSightPos();
        ALUGUICommon.setGameObjEnable(goSight, isSign: true);
    }

    /// <summary>
    /// The score is redrawn for every reply, even one without a usable payload. When items drop and
    /// no stage-up popup was queued this showing, the account flag decides the path. Set, it shows
    /// a tip for the first item only. Unset, it blocks shooting, restores the reticle and opens the
    /// box window with all items. During a pending stage-up popup, each valid item gets its own
    /// tip.
    /// </summary>
    private void _onRetArcheryHitTarget(params object[] _objs)
    {
        _showScore();
        if (_objs == null || _objs.Length < 1)
        {
            return;
        }
        global::Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_004_RetArcheryTarget gS2GC_209_004_RetArcheryTarget = _objs[0] as global::Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_004_RetArcheryTarget;
        if (gS2GC_209_004_RetArcheryTarget == null)
        {
            return;
        }
        gS2GC_209_004_RetArcheryTarget.getKillScore();
        if (gS2GC_209_004_RetArcheryTarget.getItemList().Count > 0 && !_m_bpopUpStageUp)
        {
            if (HotfixAccountSettingMgr.instance.hotfixAccountSetting.LastOpenArcheryStoreBoxTime)
            {
                if (_m_wTipContainer != null)
                {
                    Common.Common_ItemInfo common_ItemInfo = gS2GC_209_004_RetArcheryTarget.getItemList()[0];
                    if (common_ItemInfo != null)
                    {
                        GSpriteIndex icon = NPGCommon.getItemIcon((CommonEnum.EItemType)common_ItemInfo.getItemType(), common_ItemInfo.getSubId());
                        string itemName = NPGCommon.getItemName((CommonEnum.EItemType)common_ItemInfo.getItemType(), common_ItemInfo.getSubId());
                        _m_wTipContainer.addShowTip(new ShowTipInfo(icon, itemName, common_ItemInfo.getCount()));
                    }
                }
            }
            else
            {
                ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_UN_USE_SHOOTING);
                ALUGUICommon.setGameObjEnable(goSight, isSign: true);
                _doTweenMove(_m_defaultReticlePos, 0.4f);
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_store_box_get", EALUIWndLayer.TOP, gS2GC_209_004_RetArcheryTarget.getItemList(), 0L, null, needShowCloudBridge: true, isQuit: false, needWait: false, needCloudBridgeUntilGetData: true));
            }
        }
        else if (gS2GC_209_004_RetArcheryTarget.getItemList().Count > 0 && _m_bpopUpStageUp)
        {
            foreach (Common.Common_ItemInfo item in gS2GC_209_004_RetArcheryTarget.getItemList())
            {
                if (item != null && item.getItemType() > 0 && item.getSubId() > 0 && item.getCount() > 0 && _m_wTipContainer != null)
                {
                    GSpriteIndex icon2 = NPGCommon.getItemIcon((CommonEnum.EItemType)item.getItemType(), item.getSubId());
                    string itemName2 = NPGCommon.getItemName((CommonEnum.EItemType)item.getItemType(), item.getSubId());
                    _m_wTipContainer.addShowTip(new ShowTipInfo(icon2, itemName2, item.getCount()));
                }
            }
        }
    }

    /// <summary>
    /// The payload is [orig item count, orig value, current item count, current value], with one
    /// item per spils_cost of value. The gain tip shows the total in value units: with a cost of
    /// 100, going from (1, 80) to (2, 30) gives 100 + 30 - 80 = 50. An unchanged count lerps the
    /// value difference and refreshes. Otherwise the bar fills 80 to 100, the count updates, the
    /// bar empties, lerps 0 to 30, and the effect plays. A gain of several items still animates one
    /// fill.
    /// </summary>
    private void _onArcherySpoilsChg(params object[] _objs)
    {
        if (base.wnd == null || _objs == null || _objs.Length < 4)
        {
            return;
        }
        int origSpoilsItemCount = (int)_objs[0];
        int origSpoilsValue = (int)_objs[1];
        int curSpoilsItemCount = (int)_objs[2];
        int curSpoilsValue = (int)_objs[3];
        if (_m_wTipContainer != null)
        {
            // The count difference is widened to long before multiplying by the cost.
            long addValue = (long)(curSpoilsItemCount - origSpoilsItemCount) * (long)HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.spils_cost + curSpoilsValue - origSpoilsValue;
            if (addValue > 0)
            {
                _m_wTipContainer.addShowTip(new ShowTipInfo(HotfixRefdataCoreMgr.instance.archeryGameCore.spoils_icon, WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_spoilsDebris_tip"), addValue));
            }
        }
        if (curSpoilsItemCount - origSpoilsItemCount == 0)
        {
            _showSpoilsValueLerp(curSpoilsValue - origSpoilsValue, _refreshWnd);
            return;
        }
        Action act = delegate
        {
            _showSfx(HotfixRefdataCoreMgr.instance.archeryGameCore.sfx_id_spoils_get, rectSfxSpoilsRoot);
            SfxRefObj spoilsSfx = GRefdataCoreMgr.instance.sfxRefCore.getRef(HotfixRefdataCoreMgr.instance.archeryGameCore.sfx_id_spoils_get, true);
            // Delays the full refresh by the effect's configured duration in seconds, or by 0 when
            // the effect config is missing, so the bar is not redrawn under the effect.
            MGTask.doInUpdate(delegate
            {
                _refreshWnd();
            }, (spoilsSfx != null) ? ((float)spoilsSfx.duration_ms / 1000f) : 0f);
        };
        // Amount needed to reach a full bar from the original value. It is never negative, even if
        // the original value already exceeds the cost.
        long _realAddValue = Mathf.Max(HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.spils_cost - origSpoilsValue, 0);
        _showSpoilsValueLerp(_realAddValue, delegate
        {
            _setCurSpoilsItems(curSpoilsItemCount);
            _showSpoilsValueLerp(0L, delegate
            {
                if (curSpoilsValue > 0)
                {
                    _showSpoilsValueLerp(curSpoilsValue, act);
                }
                else
                {
                    act();
                }
            });
        });
    }

    /// <summary>
    /// A draw reply redraws spoils from the model and opens the reward window with the reply itself
    /// as its parameter.
    /// </summary>
    private void _onArcheryDrawSpoilsReward(params object[] _objs)
    {
        if (base.wnd == null || _objs == null || _objs.Length < 1)
        {
            return;
        }
        global::Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_006_RetDrawSpoilsReward gS2GC_209_006_RetDrawSpoilsReward = _objs[0] as global::Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_006_RetDrawSpoilsReward;
        if (gS2GC_209_006_RetDrawSpoilsReward != null)
        {
            _showCurSpoils();
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_get_bag_reward", EALUIWndLayer.TOP, gS2GC_209_006_RetDrawSpoilsReward, 0L, null, needShowCloudBridge: true, isQuit: false, needWait: false, needCloudBridgeUntilGetData: true));
        }
    }

    private void _onArcheryRetRankScore()
    {
        _showScore();
    }

    /// <summary>
    /// The payload is [orig energy, current energy, contributing player]. Gains by the player or by
    /// a player with cid 0 or less go to the left tip container, and others go to the right with
    /// the player info. The slider tweens only when the remainder grew: with a limit of 100, 40 to
    /// 70 tweens to 0.7, while 90 to 120 redraws at once. Crossing into a new whole use, as in that
    /// second case, plays the skill effect.
    /// </summary>
    private void _onArcherySkillChg(params object[] _objs)
    {
        if (_objs != null && _objs.Length >= 3)
        {
            int origEnergy = (int)_objs[0];
            int curEnergy = (int)_objs[1];
            Common.Common_PlayerBaseInfo common_PlayerBaseInfo = (Common.Common_PlayerBaseInfo)_objs[2];
            int origSkillTimes = origEnergy / HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.skill_energy_limit;
            int curSkillTimes = curEnergy / HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.skill_energy_limit;
            if (_m_wTipContainer != null)
            {
                int addEnergy = curEnergy - origEnergy;
                if (addEnergy > 0)
                {
                    if (common_PlayerBaseInfo.getCid() == NPPlayer.instance.cid || common_PlayerBaseInfo.getCid() <= 0)
                    {
                        _m_wTipContainer.addShowTip(new ShowTipInfo(HotfixRefdataCoreMgr.instance.archeryGameCore.skill_icon, WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_skillEnergy_tip"), curEnergy - origEnergy));
                    }
                    else
                    {
                        _m_wRightTipContainer.addShowTip(new ShowTipInfo(HotfixRefdataCoreMgr.instance.archeryGameCore.skill_icon, WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_skillEnergy_tip"), curEnergy - origEnergy, true, common_PlayerBaseInfo));
                    }
                }
            }
            float origShowEnergy = origEnergy % HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.skill_energy_limit;
            float curShowEnergy = curEnergy % HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.skill_energy_limit;
            if (curShowEnergy > origShowEnergy)
            {
                _m_tweenContainer.regDoTween(DOTweenModuleUI.DOValue(sldTeamSkillEnergy, Mathf.Clamp01(curShowEnergy / HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.skill_energy_limit), skill_lerp_speed).OnComplete(delegate
                {
                    _showSkill();
                }));
            }
            else
            {
                _showSkill();
            }
            if (curSkillTimes > origSkillTimes)
            {
                _showSfx(HotfixRefdataCoreMgr.instance.archeryGameCore.sfx_id_skill_get, rectSfxSkillRoot);
            }
            _showNormalSight();
            // Once the unfailing-shoot skill is no longer active, every sight marker goes back to
            // the pool.
            if (!ArcheryGameMgr.instance.isActivateSkillUnfaillingShoot() && _m_sightItemList != null)
            {
                for (int i = 0; i < _m_sightItemList.Count; i++)
                {
                    _pushSightItem(_m_sightItemList[i]);
                }
                _m_sightItemList.Clear();
            }
        }
    }

    /// <summary>
    /// The payload is [orig step, current step, orig score, current score]. With no config for step
    /// current + 1, it only refreshes. The same step lerps the score difference. A higher step
    /// queues the stage-up popup, fills the old stage, then lerps the rest against the new cap. For
    /// example, with an old cap of 100 and a score going from 70 to 130, the display goes 70 to
    /// 100/100, then 100 to 130 under the new stage label.
    /// </summary>
    private void _onArcheryStepChg(params object[] _objs)
    {
        if (base.wnd == null || _objs == null || _objs.Length < 4)
        {
            return;
        }
        long origStep = (long)_objs[0];
        long curStep = (long)_objs[1];
        int origScore = (int)_objs[2];
        int curScore = (int)_objs[3];
        ArcheryStageRefObj archeryStageRefObj = HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(curStep + 1);
        if (archeryStageRefObj == null)
        {
            _refreshWnd();
            return;
        }
        long stepDiff = curStep - origStep;
        // A lower step is only logged, and the display is left as it was.
        if (stepDiff < 0)
        {
            Debug.LogError("Error~~~origStep:  " + origStep + "\t\tnewStep:   " + curStep);
        }
        else if (stepDiff == 0)
        {
            long maxExp = ModelUtil.archeryComponent.calcStageMaxExp(curStep);
            _showExpLerp(curScore - origScore, maxExp, _refreshWnd);
        }
        else
        {
            _judgePopStageUp();
            Action onDoneAction = delegate
            {
                _refreshWnd();
            };
            long maxExp = ModelUtil.archeryComponent.calcStageMaxExp(origStep);
            long expValue = maxExp - origScore;
            // A jump of several steps is animated as one: the old stage fills, then the rest
            // counts against the cap of the current step.
            _showExpLerp(expValue, maxExp, delegate
            {
                if (ModelUtil.archeryComponent.nextStageRefObj == null)
                {
                    onDoneAction();
                }
                else
                {
                    // With no next stage, the display stops at the full old stage and _refreshWnd
                    // redraws from the model.
                    long lastMaxExp = maxExp;
                    maxExp = ModelUtil.archeryComponent.calcStageMaxExp(curStep);
                    _setCurLevel(curStep);
                    _setCurExp(lastMaxExp, maxExp);
                    long remainExp = curScore - lastMaxExp;
                    if (remainExp > 0)
                    {
                        _showExpLerp(remainExp, maxExp, onDoneAction);
                    }
                    else
                    {
                        onDoneAction();
                    }
                }
            });
        }
    }

    /// <summary>
    /// Needs seven payload entries. It uses the world position at 0, add score at 2, hit-down score
    /// at 3, miss score at 4 and the tip type (a boxed long) at 5. A positive hit-down score forces
    /// type 4 and shows add plus hit-down. Otherwise a positive miss score shows the miss text, and
    /// anything else shows the add text. The pooled tip goes back to its pool after its own
    /// disableTime.
    /// </summary>
    private void _onArcheryTargetFireFlyTips(params object[] _objs)
    {
        if (base.wnd == null || _objs == null || _objs.Length < 7)
        {
            return;
        }
        Vector3 worldPos = (Vector3)_objs[0];
        _ = (ArcheryEnemyHitRefObj)_objs[1];
        int addScore = (int)_objs[2];
        int hitDownScore = (int)_objs[3];
        int missScore = (int)_objs[4];
        long tipTypeValue = (long)_objs[5];
        int tipType = (int)tipTypeValue;
        if (hitDownScore > 0)
        {
            tipType = 4;
        }
        string text = string.Empty;
        text = ((hitDownScore <= 0) ? ((missScore <= 0) ? WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_addScore_tip", addScore) : WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_hitMissScoreUp_tip", missScore)) : WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_hitDownScoreUp_tip", addScore + hitDownScore));
        GGUIWndCommonNumTip gGUIWndCommonNumTip = _popNumTip(tipType);
        if (gGUIWndCommonNumTip == null || gGUIWndCommonNumTip.wnd == null)
        {
            return;
        }
        _m_lNumTipWndList.Add(gGUIWndCommonNumTip);
        gGUIWndCommonNumTip.go.transform.SetParent(base.wnd.transform);
        gGUIWndCommonNumTip.go.transform.localScale = Vector3.one;
        gGUIWndCommonNumTip.go.transform.localPosition = Vector3.zero;
        gGUIWndCommonNumTip.showWnd();
        // Tips without a miss score appear at the target's projected screen point. Miss tips
        // appear at the fixed default tip anchor.
        if (missScore == 0)
        {
            Vector3 screenPos = global::WCGCameraController.instance.controlCamera.WorldToScreenPoint(worldPos);
            gGUIWndCommonNumTip.setTip(text, screenPos);
        }
        else
        {
            Vector3 screenPos2 = RectTransformUtility.WorldToScreenPoint(WCGSingleton<MGGame>.instance.mainCamera.fullCanvas.worldCamera, goTipDefaultPos.transform.position);
            gGUIWndCommonNumTip.setTip(text, screenPos2);
        }
        float disableTime = gGUIWndCommonNumTip.wnd.disableTime;
        MGTask.doInUpdate(delegate
        {
            if (gGUIWndCommonNumTip != null)
            {
                _pushNumTip(gGUIWndCommonNumTip, tipType);
            }
        }, disableTime);
    }

    /// <summary>
    /// Only lazy-CD counter 6 redraws the arrows. Other counters are ignored.
    /// </summary>
    private void _onPlayerLazyCDCountChg(PlayerLazyCDInfo _cdInfo)
    {
        if (_cdInfo == null || _cdInfo.lazyCdType != 6)
        {
            return;
        }
        _showArrowCount();
    }

    private void _onPlayerLazyCDChg(PlayerLazyCDInfo _cdInfo)
    {
        if (_cdInfo != null && _cdInfo.lazyCdType == 6)
        {
            _showArrowRecoverRemainTime(_cdInfo);
        }
    }

    /// <summary>
    /// A new target redraws the markers only while unfailing shoot is active and the payload holds
    /// an ArcheryEnemyInfo. Removals, below, always redraw so stale markers go.
    /// </summary>
    private void _onArcheryAddTarget(params object[] _objs)
    {
        if (base.wnd != null && _objs != null && _objs.Length >= 1 && _objs[0] is ArcheryEnemyInfo && ArcheryGameMgr.instance.isActivateSkillUnfaillingShoot())
        {
            _showSkillSight();
        }
    }

    private void _onArcheryRemoveTarget(params object[] _objs)
    {
        if (base.wnd != null && _objs != null && _objs.Length >= 1)
        {
            _showSkillSight();
        }
    }

    /// <summary>
    /// Reacts only to a start-chapter reply. It redraws, shows the skill and starts the game. In a
    /// reward stage it also blocks UI rollback 50 and scene input, and shows a full-screen mask for
    /// a countdown. The countdown callback undoes all three and plays the reward-stage effect. An
    /// exception is logged and does not stop the handler.
    /// </summary>
    private void _onRetArcheryStartStage(params object[] _objs)
    {
        if (_objs == null || _objs.Length < 1 || !(_objs[0] is global::Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_008_RetStartChapter))
        {
            return;
        }
        _refreshWnd();
        _showSkill();
        ArcheryGameMgr.instance.startGame();
        try
        {
            if (ModelUtil.archeryComponent.isEnterRewardStage())
            {
                NPGUIQueueMgr.instance.CloseRollBack(50);
                if (GTDAddsceneArcheryRewardStage.instance.inputDealer != null)
                {
                    GTDAddsceneArcheryRewardStage.instance.inputDealer.enable = false;
                }
                ALUGUICommon.setGameObjEnable(gofullScreenMask, isSign: true);
                // End is set 4 s after the truncated start time, and digits appear at 3, 2 and 1.
                // Starting at 10.7 s the end is 14, so the countdown lasts 3.3 s: nothing shows at
                // 10.7, then "3" shows at 11, "2" at 12, "1" at 13, and it hides at 14.
                _showCountdownTime(4L, 3, delegate
                {
                    NPGUIQueueMgr.instance.OpenRollBack(50);
                    if (GTDAddsceneArcheryRewardStage.instance.inputDealer != null)
                    {
                        GTDAddsceneArcheryRewardStage.instance.inputDealer.enable = true;
                    }
                    ALUGUICommon.setGameObjEnable(gofullScreenMask, isSign: false);
                    _playFullSceneSfx(sfxRewardStageId);
                });
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// Entering Ready shows team notices that were held back during play and replays the reticle's
    /// second animation.
    /// </summary>
    private void _onStateChange(int _originState, int _curState)
    {
        ALUGUICommon.setGameObjEnable(goCancleSightAreaTips, _curState == ArcheryGameState.TakeAim);
        if (_curState == ArcheryGameState.Ready)
        {
            if (_m_iTeamGroupInfo != null)
            {
                TeamRemindMsgMgrNew.instance.tryPopAndShowNotice(_m_iTeamGroupInfo.teamGroupId);
            }
            _playShowReticleAnim(reticleAnimName2);
        }
    }

    private void _onRemainCDTimeChg(long _remainTimeMs)
    {
        _setSkillCDSld(_remainTimeMs);
    }

    private void _onRemainCDTimeDone()
    {
        _setSkillCDSld(0L);
    }

    /// <summary>
    /// Redraws the reticle and the skill, adds a marker for each locked enemy, then starts a follow
    /// task when any marker exists. Bumping the serial first stops the previous task. The active
    /// skill's full-scene effect replaces the current one.
    /// </summary>
    private void _onActivateSkill()
    {
        _showNormalSight();
        _showSkill();
        for (int i = 0; i < ArcheryGameMgr.instance.lockEnemyUnitList.Count; i++)
        {
            _addSightWnd(ArcheryGameMgr.instance.lockEnemyUnitList[i]);
        }
        if (_m_sightItemList.Count > 0)
        {
            _m_sightFollowTaskSerialize++;
            ALMonoTaskMgr.instance.addLaterMonoTask(new SightItemPosFollowTask(this, _m_sightItemList, _m_sightFollowTaskSerialize));
        }
        if (ArcheryGameMgr.instance.curActivateSkill != null)
        {
            _playFullSceneSfx(ArcheryGameMgr.instance.curActivateSkill.sfx_id);
        }
    }

    /// <summary>
    /// Removes the skill effect. Inside a reward stage, the reward-stage effect plays again in its
    /// place.
    /// </summary>
    private void _onEndActivateSkill()
    {
        _showNormalSight();
        _showSkill();
        _disCardFullSceneSfx();
        if (ModelUtil.archeryComponent.isEnterRewardStage())
        {
            _playFullSceneSfx(sfxRewardStageId);
        }
    }

    /// <summary>
    /// Discards the old effect before playing, so at most one full-scene effect is tracked. The new
    /// one is kept only when the callback returns an object with a live mono and game object.
    /// </summary>
    private void _playFullSceneSfx(long _sfxId)
    {
        _disCardFullSceneSfx();
        UISfxMgr.instance.playUISfx(_sfxId, parentSfxFullScene, delegate(UISfxObj _uiSfxObj)
        {
            if (_uiSfxObj != null && null != _uiSfxObj.sfxMono && null != _uiSfxObj.sfxMono.gameObject)
            {
                _m_sfxFullScene = _uiSfxObj;
            }
        });
    }

    private void _disCardFullSceneSfx()
    {
        if (_m_sfxFullScene != null)
        {
            _m_sfxFullScene.discard();
            _m_sfxFullScene = null;
        }
    }

    /// <summary>
    /// Reacts only to this activity's id. Confirming bumps the stage-up serial, so a pending popup
    /// cannot re-enter the game, then queues the default main node and the entrance window.
    /// _onActivityClose below does the same.
    /// </summary>
    private void _onActivityEnd(object[] _params)
    {
        if (_params != null && _params.Length >= 1 && (long)_params[0] == HotfixConst.ARCHERY_ACTIVITY_ID)
        {
            MesMgr.instance.showOneBtnMes(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_close_tips"), WCGSingleton<TextTranslate>.instance.getLanguage("#1_confirm"), delegate
            {
                _m_showStageUpRewardSerialize++;
                NPGUIQueueMgr.instance.AddNode(GQueueMainNodeDefault.instance);
                NPGUIQueueMgr.instance.AddNode(new NPGGUIMainSceneMainCustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_entrance", EALUIWndLayer.NORMAL, null, 1900002L));
            });
        }
    }

    private void _onActivityClose(object[] _params)
    {
        if (_params != null && _params.Length >= 1 && (long)_params[0] == HotfixConst.ARCHERY_ACTIVITY_ID)
        {
            MesMgr.instance.showOneBtnMes(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_close_tips"), WCGSingleton<TextTranslate>.instance.getLanguage("#1_confirm"), delegate
            {
                _m_showStageUpRewardSerialize++;
                NPGUIQueueMgr.instance.AddNode(GQueueMainNodeDefault.instance);
                NPGUIQueueMgr.instance.AddNode(new NPGGUIMainSceneMainCustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_entrance", EALUIWndLayer.NORMAL, null, 1900002L));
            });
        }
    }

    /// <summary>
    /// The payload is [part id as long, head string]. The part name is looked up by appending the
    /// id to a localization key prefix, and the head marker shows when the id is 1. Each tip bumps
    /// the serial, so only the newest timer hides it: with 1 s tips at t and t+0.5, the display
    /// stays until t+1.5.
    /// </summary>
    private void _onArcheryTargetHitTip(params object[] _objs)
    {
        if (!(base.wnd == null) && _objs != null && _objs.Length >= 2)
        {
            long partId = (long)_objs[0];
            string head = (string)_objs[1];
            string language = WCGSingleton<TextTranslate>.instance.getLanguage("#3_archery_enemyPart" + partId);
            ALUGUICommon.setLabelTxt(txtHitFeatureName, WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_enemyHitPart_str2", head, language));
            ALUGUICommon.setGameObjEnable(goHitTarget, isSign: true);
            ALUGUICommon.setGameObjEnable(goHitHeadShow, partId == 1);
            if (texHitImage != null)
            {
                texHitImage.texture = ArcheryGameMgr.instance.arrowHitTex;
            }
            _m_showHitTipSerialize++;
            long serializeId = _m_showHitTipSerialize;
            MGTask.doInUpdate(delegate
            {
                if (!(this == null) && _m_showHitTipSerialize == serializeId)
                {
                    ALUGUICommon.setGameObjEnable(goHitHeadShow, isSign: false);
                    ALUGUICommon.setGameObjEnable(goHitTarget, isSign: false);
                }
            }, _m_hit_feature_duration);
        }
    }

    /// <summary>
    /// A cancelled aim shows a hint, restores the reticle and tweens it back to rest over 0.4 s. An
    /// invalid shot, below, does the same with a different hint.
    /// </summary>
    private void _onArcherySightCancel()
    {
        _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_cancelShoot_tips"));
        ALUGUICommon.setGameObjEnable(goSight, isSign: true);
        _doTweenMove(_m_defaultReticlePos, 0.4f);
    }

    private void _onArcheryInvalidShooting()
    {
        _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_timeNoEnough_tip"));
        ALUGUICommon.setGameObjEnable(goSight, isSign: true);
        _doTweenMove(_m_defaultReticlePos, 0.4f);
    }

    /// <summary>
    /// The payload is [orig arrows, current arrows] as boxed ints. The arrow label redraws now. The
    /// done check waits one update, and runs only when arrows drop from positive to zero.
    /// Confirming goes through a cloud bridge to the main node and the entrance window, then
    /// reopens the game on the normal stage instance.
    /// </summary>
    private void _onArcheryRewardStageArrowChg(object[] _params)
    {
        if (_params == null || _params.Length < 2)
        {
            return;
        }
        _showArrowCount();
        MGTask.doInNextUpdate(delegate
        {
            long origArrowCount = (int)_params[0];
            long curArrowCount = (int)_params[1];
            if (origArrowCount > 0 && curArrowCount == 0L)
            {
                MesMgr.instance.showOneBtnMes(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_rewardStage_done_tip"), WCGSingleton<TextTranslate>.instance.getLanguage("#1_confirm"), delegate
                {
                    if (ModelUtil.archeryComponent.curStageRefObj == null)
                    {
                        Debug.LogError("当前关卡进度数据错误，确认下数据是否有正常初始化！");
                    }
                    else
                    {
                        ArcheryStageInstanceRefObj stageInstanceRef = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(ModelUtil.archeryComponent.curStageRefObj.normal_stage_ins_id);
                        if (stageInstanceRef != null)
                        {
                            GUIAddSceneCloudBridge.instance.showCloudBridge(delegate
                            {
                                NPGUIQueueMgr.instance.AddNode(GQueueMainNodeDefault.instance);
                                NPGUIQueueMgr.instance.AddNode(new NPGGUIMainSceneMainCustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_entrance", EALUIWndLayer.NORMAL, null, 1900002L));
                                GTDAddsceneArchery.instance.setArcheryStageInstanceRef(stageInstanceRef);
                                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_game", EALUIWndLayer.NORMAL, ModelUtil.archeryComponent.curStageRefObj.normal_stage_ins_id, stageInstanceRef.scene_id, null, needShowCloudBridge: true, isQuit: false, needWait: true));
                            });
                        }
                    }
                });
            }
        });
    }

    /// <summary>
    /// Plays the reward-stage button animation only when the first payload entry is 0.
    /// </summary>
    private void _onArcheryAddRewardStage(object[] _params)
    {
        if (_params != null && _params.Length >= 2 && (int)_params[0] == 0)
        {
            _playRewardStageBtnAnim();
        }
    }

    /// <summary>
    /// Shows each message from a batch that belongs to this team group and has one of the two
    /// handled remind types. Each one reports back to _onMsgShowDone.
    /// </summary>
    private void _retTeamAllRemindMsg(object[] _obj)
    {
        if (_obj == null || _obj.Length != 1 || !(_obj[0] is List<TeamRemindMsg>))
        {
            return;
        }
        List<TeamRemindMsg> list = _obj[0] as List<TeamRemindMsg>;
        if (list == null || _m_iTeamGroupInfo == null)
        {
            return;
        }
        foreach (TeamRemindMsg item in list)
        {
            if (item != null && item.commonTeamRemindMsg != null && item.groupId == _m_iTeamGroupInfo.teamGroupId && (item.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.TEAM_REMIND_MSG_TYPE_SPECIAL_BATTLE_FINISHED || item.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.TEAM_REMIND_MSG_TYPE_BOSS_INVADED))
            {
                TeamRemindMsgMgrNew.instance.showMes(item, null, _onMsgShowDone);
            }
        }
    }

    /// <summary>
    /// A single matching message is shown at once in the Ready state. During play it is queued in
    /// the manager, and _onStateChange later shows it through tryPopAndShowNotice.
    /// </summary>
    private void _onGetTeamRemindMsg(object[] _obj)
    {
        if (_obj != null && _obj.Length == 1 && _obj[0] is TeamRemindMsg)
        {
            TeamRemindMsg teamMsg = _obj[0] as TeamRemindMsg;
            if (teamMsg != null && _m_iTeamGroupInfo != null && teamMsg.commonTeamRemindMsg != null && teamMsg.groupId == _m_iTeamGroupInfo.teamGroupId && (teamMsg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.TEAM_REMIND_MSG_TYPE_SPECIAL_BATTLE_FINISHED || teamMsg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.TEAM_REMIND_MSG_TYPE_BOSS_INVADED))
            {
                if (ArcheryGameMgr.instance.gameState == ArcheryGameState.Ready)
                {
                    TeamRemindMsgMgrNew.instance.showMes(teamMsg, null, _onMsgShowDone);
                }
                else
                {
                    TeamRemindMsgMgrNew.instance.addMsg(teamMsg, null, _onMsgShowDone);
                }
            }
        }
    }

    /// <summary>
    /// Acts after the last unshown message of this group is done. It bumps the stage-up serial and
    /// leaves the game for the main node and entrance window.
    /// </summary>
    private void _onMsgShowDone(TeamRemindMsg _msg)
    {
        if (_msg == null || _msg.commonTeamRemindMsg == null || _msg.groupId != _m_iTeamGroupInfo.teamGroupId || TeamRemindMsgMgrNew.instance.hasUnShowMsg(_m_iTeamGroupInfo.teamGroupId))
        {
            return;
        }
        _m_showStageUpRewardSerialize++;
        NPGUIQueueMgr.instance.AddNode(GQueueMainNodeDefault.instance);
        NPGUIQueueMgr.instance.AddNode(new NPGGUIMainSceneMainCustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_entrance", EALUIWndLayer.NORMAL, null, 1900002L));
    }

    /// <summary>
    /// Perfect-hit tip: type 5 with empty text, always placed at the default tip anchor, and
    /// returned to its pool after its disableTime.
    /// </summary>
    private void _onArcheryTargetHitPerfectTip(params object[] _objs)
    {
        _ = (Vector3)_objs[0];
        int tipType = 5;
        GGUIWndCommonNumTip gGUIWndCommonNumTip = _popNumTip(tipType);
        if (gGUIWndCommonNumTip == null || gGUIWndCommonNumTip.wnd == null)
        {
            return;
        }
        _m_lNumTipWndList.Add(gGUIWndCommonNumTip);
        gGUIWndCommonNumTip.go.transform.SetParent(base.wnd.transform);
        gGUIWndCommonNumTip.go.transform.localScale = Vector3.one;
        gGUIWndCommonNumTip.go.transform.localPosition = Vector3.zero;
        gGUIWndCommonNumTip.showWnd();
        Vector2 position = RectTransformUtility.WorldToScreenPoint(WCGSingleton<MGGame>.instance.mainCamera.fullCanvas.worldCamera, goTipDefaultPos.transform.position);
        gGUIWndCommonNumTip.setTip("", position);
        float disableTime = gGUIWndCommonNumTip.wnd.disableTime;
        MGTask.doInUpdate(delegate
        {
            if (gGUIWndCommonNumTip != null)
            {
                _pushNumTip(gGUIWndCommonNumTip, tipType);
            }
        }, disableTime);
    }

    /// <summary>
    /// Adds a tip for each item in the list that has a positive type, sub id and count. Payloads
    /// that are not an item list are ignored.
    /// </summary>
    private void _onGainRewardItem(params object[] _objs)
    {
        if (_objs == null || _objs.Length < 1)
        {
            return;
        }
        List<Common.Common_ItemInfo> list = null;
        if (_objs[0] is List<Common.Common_ItemInfo>)
        {
            list = _objs[0] as List<Common.Common_ItemInfo>;
        }
        if (list != null)
        {
            foreach (Common.Common_ItemInfo item in list)
            {
                if (item != null && item.getItemType() > 0 && item.getSubId() > 0 && item.getCount() > 0 && _m_wTipContainer != null)
                {
                    GSpriteIndex icon = NPGCommon.getItemIcon((CommonEnum.EItemType)item.getItemType(), item.getSubId());
                    string itemName = NPGCommon.getItemName((CommonEnum.EItemType)item.getItemType(), item.getSubId());
                    _m_wTipContainer.addShowTip(new ShowTipInfo(icon, itemName, item.getCount()));
                }
            }
        }
    }

    private void _onSkillSelectEnemyChg(params object[] _objs)
    {
        _showSkillSight();
    }

    /// <summary>
    /// Stores the end time and display threshold, starts the countdown and keeps the callback.
    /// _initUpdateTask replaces any earlier frame task, so only one countdown runs.
    /// </summary>
    private void _showCountdownTime(long _countDownTime, int _showTime, Action _onDoneAction)
    {
        _m_lCountdownTime = _countDownTime + (long)Time.realtimeSinceStartup;
        _m_lShowTime = _showTime;
        _m_bIsStop = false;
        ALUGUICommon.setGameObjEnable(goTimeCountDown, isSign: true);
        _m_dCountdownDoneAction = _onDoneAction;
        _initUpdateTask();
    }

    /// <summary>
    /// Stops the timer and runs the stored callback once, then clears it so another hide cannot
    /// repeat it.
    /// </summary>
    private void _hideCountDownTime()
    {
        ALUGUICommon.setGameObjEnable(txtTime, isSign: false);
        ALUGUICommon.setGameObjEnable(goTimeCountDown, isSign: false);
        _m_bIsStop = true;
        _discardUpdateTask();
        if (_m_dCountdownDoneAction != null)
        {
            _m_dCountdownDoneAction();
        }
        _m_dCountdownDoneAction = null;
    }

    /// <summary>
    /// Shows the number and restarts the countdown clip on each new whole second.
    /// </summary>
    private void showCountdownTime(int _timeSec)
    {
        if (!(null == base.wnd))
        {
            ALUGUICommon.setLabelTxt(txtTime, _timeSec);
            ALUGUICommon.setGameObjEnable(txtTime, isSign: true);
            if (null != timeCountdownAnim)
            {
                UnityExtensions.ForcePlay(timeCountdownAnim, "dinner_countdown", 0f);
            }
        }
    }

    private void _discardUpdateTask()
    {
        if (_m_ftFrameTask != null)
        {
            _m_ftFrameTask.discard();
        }
        _m_ftFrameTask = null;
    }

    /// <summary>
    /// Discards any previous frame task before making one, so _onTimerUpdate is never driven twice
    /// per frame.
    /// </summary>
    private void _initUpdateTask()
    {
        _discardUpdateTask();
        _m_ftFrameTask = NPMonoTaskFrameCall.makeFrameTask(_onTimerUpdate);
    }

    /// <summary>
    /// Runs each frame. It works out the whole seconds left and touches the UI only when that
    /// number changes and is within the display threshold. At zero or below, it stops and hides,
    /// which runs the done callback.
    /// </summary>
    private void _onTimerUpdate()
    {
        if (!_m_bIsStop)
        {
            _m_lCurLeftTime = _m_lCountdownTime - (long)Time.realtimeSinceStartup;
            if (_m_lCurLeftTime <= 0)
            {
                _m_bIsStop = true;
                _hideCountDownTime();
            }
            else if (_m_lLastLeftTime != _m_lCurLeftTime)
            {
                _m_lLastLeftTime = _m_lCurLeftTime;
                if (_m_lShowTime >= _m_lCurLeftTime)
                {
                    showCountdownTime((int)_m_lCurLeftTime);
                }
            }
        }
    }

    /// <summary>
    /// Opens team chat only when the player belongs to a team in the activity's group, and marks
    /// the chat red tip as read. Otherwise it explains that the channel is locked.
    /// </summary>
    private void _onClickChat(GameObject _go)
    {
        CommonActivityInfo commonActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
        if (commonActivityInfo != null && commonActivityInfo.ActivityMainRef != null && commonActivityInfo.ActivityMainRef.team_group_id != 0)
        {
            TeamGroupInfo teamGroupInfo = NPPlayer.instance.teamComponent.getTeamGroupInfo(commonActivityInfo.ActivityMainRef.team_group_id);
            if (teamGroupInfo == null || teamGroupInfo.myTeamInfo == null)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_chat_teamChannelUnlock_tip");
            }
            else
            {
                NPGUIQueueMgr.instance.AddNode(new GQueueMainNodeTeamChat(teamGroupInfo));
                NPPlayer.instance.teamComponent.teamRedTipMgr.setNotForceRedTipRead(teamGroupInfo.teamGroupId, ETeamRedTipType.TYPE_CHAT);
            }
        }
    }

    /// <summary>
    /// The payload is [team group id as boxed long, red-tip type]. A wrong boxed type throws during
    /// the casts and is caught and logged.
    /// </summary>
    private void _onRedTipChg(object[] objs)
    {
        if (objs == null || objs.Length < 2)
        {
            return;
        }
        try
        {
            long teamGroupId = (long)objs[0];
            ETeamRedTipType redtipType = (ETeamRedTipType)objs[1];
            refreshTeamRedTip(teamGroupId, redtipType);
        }
        catch (Exception)
        {
            Debug.LogError("参数错误");
        }
    }

    /// <summary>
    /// Only the activity's own team group is handled. The chat badge and count update on a
    /// chat-type change or a full refresh. The archery team red-tip counter is then set to 1 when
    /// the badge was shown in this call, and to 0 in every other case, including a non-chat change.
    /// </summary>
    private void refreshTeamRedTip(long _teamGroupId, ETeamRedTipType _type, bool _refreshAll = false)
    {
        bool showRedTip = false;
        CommonActivityInfo commonActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
        if (commonActivityInfo == null || commonActivityInfo.ActivityMainRef == null || commonActivityInfo.ActivityMainRef.team_group_id == 0)
        {
            return;
        }
        TeamGroupInfo teamGroupInfo = NPPlayer.instance.teamComponent.getTeamGroupInfo(commonActivityInfo.ActivityMainRef.team_group_id);
        if (teamGroupInfo == null || teamGroupInfo.teamGroupId != _teamGroupId)
        {
            return;
        }
        if (_refreshAll || _type == ETeamRedTipType.TYPE_CHAT)
        {
            if (NPPlayer.instance.teamComponent.teamRedTipMgr.needShow(teamGroupInfo.teamGroupId, ETeamRedTipType.TYPE_CHAT))
            {
                ALUGUICommon.setGameObjEnable(goChatRedTip, isSign: true);
                ALUGUICommon.setGameObjEnable(txtChatRedTip, isSign: true);
                ALUGUICommon.setLabelTxt(txtChatRedTip, NPPlayer.instance.teamComponent.teamRedTipMgr.getRedTipCount(teamGroupInfo.teamGroupId, ETeamRedTipType.TYPE_CHAT));
                showRedTip = true;
            }
            else
            {
                ALUGUICommon.setGameObjEnable(goChatRedTip, isSign: false);
                ALUGUICommon.setGameObjEnable(txtChatRedTip, isSign: false);
            }
        }
        if (showRedTip)
        {
            RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_TEAM, 1L);
        }
        else
        {
            RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_TEAM, 0L);
        }
    }
}
