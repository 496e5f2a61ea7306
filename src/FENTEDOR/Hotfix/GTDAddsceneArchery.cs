/*
 * Lazily created singleton for an archery stage scene whose scene ref is set per stage through
 * setArcheryStageInstanceRef. It creates the ArcheryInputDealer, binds it to ArcheryGameMgr, and
 * exposes four callback properties that the dealer invokes for press, aim change, release and
 * skill release. On every enter it clears the manager's scene-inited state and registers the stage
 * root, map, player, numbered enemy slots and hit camera. It then resets the move offset and marks
 * init done. Discarding the scene discards the manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR;

namespace FENTEDOR.Hotfix
{
    public class GTDAddsceneArchery : GTDAddSceneCustom
    {
        private static GTDAddsceneArchery _g_instance;

        public static GTDAddsceneArchery instance
        {
            get { return _g_instance == null ? _g_instance = new GTDAddsceneArchery() : _g_instance; }
        }


        /// <summary>
        /// Other code assigns these callbacks; the dealer checks each one for null before calling,
        /// so unset callbacks are skipped.
        /// </summary>
        private Action<Vector2> _m_onSightPosChg;
        public Action<Vector2> onSightPosChg
        {
            get { return _m_onSightPosChg; }
            set { _m_onSightPosChg = value; }
        }

        private Action _m_onPress;
        public Action onPress
        {
            get {return _m_onPress;}
            set { _m_onPress = value;}
        }

        private Action<Vector2> _m_onUnpress;

        public Action<Vector2> onUnPress
        {
            get { return _m_onUnpress; }
            set { _m_onUnpress = value; }
        }

        private Action<List<ArcheryGameUnitEnemy>> _m_onUnpressUseSkill;

        public Action<List<ArcheryGameUnitEnemy>> onUnPressUseSkill
        {
            get { return _m_onUnpressUseSkill; }
            set { _m_onUnpressUseSkill = value; }
        }

        #region 变量

        /// <summary>
        /// Protected so the reward-stage subclass can expose it; replaced each time the base class
        /// asks for a new dealer.
        /// </summary>
        protected ArcheryInputDealer _m_inputDealer;

        protected TDSceneRefObj _m_tdSceneRef;

        private HashSet<string> _m_sIgnoreGOSet = new HashSet<string>();

        #endregion

        #region public接口

        public void setArcheryStageInstanceRef(ArcheryStageInstanceRefObj _stageInstanceRef)
        {
            // A null ref logs an error and leaves the previously stored scene ref in place.
            if (_stageInstanceRef == null)
            {
                Debug.LogError("Error ~~_stageInstanceRef == null ");
                return;
            }
            // getSceneRef returns exactly this stored value, which stays null until this method
            // gets a valid ref.
            _m_tdSceneRef = GRefdataCoreMgr.instance.tdSceneRefMap.getRef(_stageInstanceRef.scene_id, true);
        }

        #endregion

        #region WorldCompScene 相关接口

        protected override TDSceneRefObj getSceneRef()
        {
            return _m_tdSceneRef;
        }

        protected override HashSet<string> ignoreGameObject()
        {
            return _m_sIgnoreGOSet;
        }

        #endregion

        protected override _IDefaultInputDealer getSceneInputerDealer( TDSceneRefObj sceneRef )
        {
            _m_inputDealer = new ArcheryInputDealer(this);
            // Bound to the ArcheryGameMgr singleton, which the dealer's OnEnter uses to build the
            // archery camera controller.
            _m_inputDealer.setSceneRef(sceneRef, ArcheryGameMgr.instance);

            return _m_inputDealer;
        }

        protected override void onSceneLoaded()
        {

        }

        protected override void onSceneDiscarded()
        {
            ArcheryGameMgr.instance.discard();
        }

        protected override void onActivateScene()
        {
            GUIAddSceneCloudBridge.instance.setCanHideWnd( null );
        }

        protected override void onSwitchEnterScene()
        {
            // Setup runs on every switch-in rather than on load, so the manager is re-registered
            // each time the scene is entered, before init is marked done.
            _initSceneGameUnitRoot();

            ArcheryGameMgr.instance.setInitDone();
        }

        protected override void onSwitchQuitScene()
        {

        }
        

        private void _initSceneGameUnitRoot()
        {
            ArcheryGameMgr.instance.clearSceneInited();

            ArcheryGameMgr.instance.setGameUnitRoot(_m_dSceneObjs["Group_scene"]["GameStage"].gameObject);
            //地面
            ArcheryGameMgr.instance.initMap(_m_dSceneObjs["Group_scene"]["Map"].transform,
                _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_1"],
                _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_2"],
                _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_3"]);
            //弓箭手
            ArcheryGameMgr.instance.initPlayerUnit(_m_dSceneObjs["Group_scene"]["GameStage"]["Player"],
                "actor_dontChangName");
            //靶子空位
            if (HotfixRefdataCoreMgr.instance.archeryGameCore.target_num_max == 0)
            {
                Debug.LogError("Error~~~archeryGameCore.target_num_max:   " + HotfixRefdataCoreMgr.instance.archeryGameCore.target_num_max);
            }
            // Slots are 1-based: with target_num_max 3 it registers pos_1, pos_2 and pos_3 with
            // indices 1 to 3.
            for (int _i = 0; _i < HotfixRefdataCoreMgr.instance.archeryGameCore.target_num_max; _i++)
            {
                int _index = _i + 1;
                ArcheryGameMgr.instance.addEnemyUnitPos(_m_dSceneObjs["Group_scene"]["GameStage"]["Enemy"]["pos_" + _index], _index);
            }
            //hitcamera
            ArcheryGameMgr.instance.initHitCamera(_m_dSceneObjs["Group_scene"]["GameStage"]["hitCamera"]);
            // The offset reset comes last, after every unit and slot is in place.
            ArcheryGameMgr.instance.resetMoveOffset();
        }

    }
}
