/*
 * Turns touch input in the archery scene into aim and shot callbacks on the owning
 * GTDAddsceneArchery. A press first reads the remaining arrow count, from the reward-stage counter
 * or a player counter. With no arrows left it shows a tip and queues the buy window; otherwise it
 * marks aiming as started, fires onPress and reports the aim position. Drags that belong to the
 * same touch operation keep moving the aim. A release either reports an invalid shot when the hold
 * was too short, passes locked enemies to onUnPressUseSkill, or fires onUnPress with the final aim
 * position. setSceneRef must run before OnEnter, which builds the camera controller from the
 * stored manager and scene ref.
 */
using System.Collections.Generic;
using FENTEDOR;
using FENTEDOR.Hotfix;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class ArcheryInputDealer : _IDefaultInputDealer
    {
        /// <summary>
        /// Gates the press, release, drag and click handlers; when false they return before doing
        /// anything.
        /// </summary>
        public bool enable
        {
            get { return _m_bEnable; }
            set { _m_bEnable = value; }
        }

        private bool _m_bEnable = true;

        private GTDAddsceneArchery _m_tdScene;

        private TDSceneRefObj _m_rfTDSceneRef;

        private _IArcheryMgr _m_mgrGame;

        /// <summary>
        /// Operation serial captured at drag start; OnDrag ignores touches with a different serial,
        /// so only the drag that started is followed.
        /// </summary>
        private int _m_iPressOpSerialize;

        private bool _m_bIsDraging;
        /// <summary>
        /// Set by a press that passed the arrow check and cleared on release; drags and releases
        /// without it are ignored, so a press refused for lack of arrows never shoots.
        /// </summary>
        private bool _m_bStartSight;

        /// <summary>
        /// Reused buffer for skill targets; it is cleared on each release, refilled from the locked
        /// enemy list, then handed to onUnPressUseSkill as the same list object.
        /// </summary>
        private List<ArcheryGameUnitEnemy> _m_listTargetEnemy;

        private float _m_startPressTime;
        /// <summary>
        /// Minimum hold time in seconds, converted from the configured milliseconds; for example
        /// 300 ms becomes 0.3 s.
        /// </summary>
        private float _m_sightMinTimeSec;

        public ArcheryInputDealer(GTDAddsceneArchery _tdScene)
        {
            _m_tdScene = _tdScene;
            _m_listTargetEnemy = new List<ArcheryGameUnitEnemy>();
            // Read once at construction, so a later change to the config value does not affect
            // this dealer.
            _m_sightMinTimeSec = HotfixRefdataCoreMgr.instance.archeryGameCore.sight_min_time_ms / 1000.0f;
        }

        /// <summary>
        /// Must be called before OnEnter, which uses both stored values to configure the camera.
        /// </summary>
        public void setSceneRef(TDSceneRefObj _tdSceneRef, _IArcheryMgr _mgr)
        {
            _m_rfTDSceneRef = _tdSceneRef;
            _m_mgrGame = _mgr;
        }

        /// <summary>
        /// 帧更新函数
        /// </summary>
        public virtual void onUpdate()
        {
        }

        public virtual void onPress(GameObject _go, TouchInfo _touchInfo)
        {
            if (!_m_bEnable) return;
            if (_touchInfo == null)
                return;

            // When the entered stage is a reward stage the count comes from the reward-chapter
            // counter; otherwise it comes from the player's lazy counter.
            long _leftArrowCount = 0;
            if (ModelUtil.archeryComponent.enterStageInstance != null && ModelUtil.archeryComponent.enterStageInstance.is_reward_stage)
            {
                _leftArrowCount = ModelUtil.archeryComponent.rewardChapterArrowCount;
            }
            else
            {
                _leftArrowCount = NPPlayer.instance.lazyCdComp.getCountValue(6, 0);
            }
            
            // Only a count of exactly zero blocks here; the tip is shown, the buy window is
            // queued, and aiming does not start.
            if (_leftArrowCount == 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(TextTranslate.instance.getLanguage("#1_has_no_arrow_tip"));
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_buy", ALPackage.EALUIWndLayer.WND_LAYER_TIP, HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.arrow_common_item, 0, null, true, false, false, true));
                return;
            }

            _m_bStartSight = true;

            if (_m_tdScene.onPress != null)
            {
                _m_tdScene.onPress();
            }

            // Uses real time, so the hold duration checked on release is not affected by Unity's
            // time scale.
            _m_startPressTime = Time.realtimeSinceStartup;

            // The initial aim position is reported only while no skill is active.
            if (!ArcheryGameMgr.instance.hasActivateSkill && _m_tdScene.onSightPosChg != null)
            {
                _m_tdScene.onSightPosChg(_getRealScreenPos(_touchInfo.curPos));
            }
        }

        public virtual void onUnPress(GameObject _go, TouchInfo _touchInfo)
        {
            if (!_m_bEnable) return;
            if (_touchInfo == null)
                return;

            if (!_m_bStartSight)
                return;

            _m_bStartSight = false;
            _m_listTargetEnemy.Clear();

            // With no current skill, a release that comes too soon, for example 0.2 s after the
            // press against a 0.3 s minimum, sends the invalid-shooting message and fires nothing;
            // aiming has already been cleared above.
            if (ArcheryGameMgr.instance.curActivateSkill == null && Time.realtimeSinceStartup - _m_startPressTime < _m_sightMinTimeSec)
            {
                ALPackage.ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_INVALID_SHOOTING);
                return;
            }

            if (ArcheryGameMgr.instance.isActivateSkillUnfaillingShoot())
            {
                ArcheryGameUnitEnemy _item = null;
                // Walks the locked list from the end, so targets are added in reverse order;
                // entries that are null or have a null go are skipped.
                for (int _i = ArcheryGameMgr.instance.lockEnemyUnitList.Count - 1; _i >= 0; _i--)
                {
                    _item = ArcheryGameMgr.instance.lockEnemyUnitList[_i];
                    if (_item == null || _item.go == null)
                        continue;

                    _m_listTargetEnemy.Add(_item);
                }

                if (_m_tdScene.onUnPressUseSkill != null)
                {
                    _m_tdScene.onUnPressUseSkill(_m_listTargetEnemy);
                }
            }
            else if (_m_tdScene.onUnPress != null)
            {
                // Without the unfailing-shoot skill, the shot goes to the release position shifted
                // by the aim offset.
                _m_tdScene.onUnPress(_getRealScreenPos(_touchInfo.curPos));
            }
        }

        public virtual void OnDragStart(GameObject _go, TouchInfo _touchInfo, float _pressToDragTime)
        {
            if (!_m_bEnable) return;
            _m_bIsDraging = true;

            // Records which touch operation this drag belongs to, for OnDrag's filter.
            _m_iPressOpSerialize = _touchInfo.opSerialize;
        }

        public virtual void OnDrag(GameObject _go, Vector2 _delta, TouchInfo _touchInfo)
        {
            if (!_m_bEnable) return;
            if (_m_iPressOpSerialize != _touchInfo.opSerialize)
                return;

            if (!_m_bStartSight)
                return;

            if (_m_tdScene.onSightPosChg != null)
            {
                _m_tdScene.onSightPosChg(_getRealScreenPos(_touchInfo.curPos));
            }
        }

        public virtual void OnDragEnd(GameObject _go, TouchInfo _touchInfo)
        {
            if (!_m_bEnable) return;
            _m_bIsDraging = false;
        }

        public virtual void OnClick(GameObject _go, TouchInfo _touchInfo)
        {
            if (!_m_bEnable) return;
        }

        public virtual void OnHold(GameObject _go, TouchInfo _touchInfo, float _holdingTime)
        {
        }

        public virtual void OnScaleChg(float _changeValue)
        {
        }

        /// <summary>
        /// Installs an archery camera controller tied to the game manager, applies the scene's
        /// camera setting, runs a frame check, then enables the controlled camera if one exists.
        /// </summary>
        public void OnEnter()
        {
            WCGCameraController.instance.setStaticExtraController(new ArcheryCameraContorller(_m_mgrGame));
            WCGCameraController.instance.setCamera(_m_rfTDSceneRef.camera_setting);
            WCGCameraController.instance.frameCheck();

            if (WCGCameraController.instance.controlCamera != null)
                WCGCameraController.instance.controlCamera.enabled = true;
        }

        public void OnExit()
        {
        }

        /// <summary>
        /// Adds an offset given as a fraction of screen size; for example, an offset of (0, 0.1) on
        /// a 1920x1080 screen moves (500, 400) to (500, 508).
        /// </summary>
        private Vector2 _getRealScreenPos(Vector2 _origScreen)
        {
            Vector2 _offsetScreen = new Vector2(Screen.width * HotfixRefdataCoreMgr.instance.archeryGameCore.aim_screen_pos_offset.x, Screen.height * HotfixRefdataCoreMgr.instance.archeryGameCore.aim_screen_pos_offset.y);
            return _origScreen + _offsetScreen;
        }
    }
}
