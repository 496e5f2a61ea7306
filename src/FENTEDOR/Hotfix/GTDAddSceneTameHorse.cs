/*
 * Lazily created singleton for the horse-taming game scene, which wires the loaded scene objects
 * into TameHorseGameMgr. On load it passes in the stage root, three map planes, the player, nine
 * numbered horse areas and the multi-mode start and end positions, then resets the move offset.
 * Discarding the scene discards the manager. Entering defers viewport setup and the init-done flag
 * to the next update, and quitting defers handing the manager a reset callback. Input goes to a
 * TameHorseClickInputDealer bound to the manager.
 */
using FENTEDOR;
using ALPackage;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GTDAddSceneTameHorse : GTDAddSceneCustom
    {
        public const long sceneId = 1200001;

        private static GTDAddSceneTameHorse _g_instance;

        public static GTDAddSceneTameHorse instance
        {
            get { return _g_instance == null ? _g_instance = new GTDAddSceneTameHorse() : _g_instance; }
        }

        #region 内存集合，按理说不需要，因为配置表里没用到，但是为了保证工具类跑不报错，就先加上吧

        /// <summary>
        /// Nothing in this class adds to the set, so ignoreGameObject returns an empty set rather
        /// than null.
        /// </summary>
        private HashSet<string> _m_sIgnoreGOSet = new HashSet<string>();

        #endregion

        protected override TDSceneRefObj getSceneRef()
        {
            return GRefdataCoreMgr.instance.tdSceneRefMap.getRef((long)sceneId, true);
        }

        protected override void onSceneLoaded()
        {
            // Each lookup indexes nested scene objects by name, so these names must exist in the
            // loaded scene hierarchy.
            TameHorseGameMgr.instance.setGameUnitRoot(_m_dSceneObjs["Group_scene"]["GameStage"].gameObject);

            TameHorseGameMgr.instance.initMap(_m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_1"],
                _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_2"],
                _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_3"]);
            TameHorseGameMgr.instance.initPlayerUnit(_m_dSceneObjs["Group_scene"]["GameStage"]["Player"]);

            // Areas are registered with ids 1 to 9, matching the numeric suffix of their object
            // names.
            TameHorseGameMgr.instance.addTameHorseArea(_m_dSceneObjs["Group_scene"]["GameStage"]["Horse_Area_1"], 1);
            TameHorseGameMgr.instance.addTameHorseArea(_m_dSceneObjs["Group_scene"]["GameStage"]["Horse_Area_2"], 2);
            TameHorseGameMgr.instance.addTameHorseArea(_m_dSceneObjs["Group_scene"]["GameStage"]["Horse_Area_3"], 3);
            TameHorseGameMgr.instance.addTameHorseArea(_m_dSceneObjs["Group_scene"]["GameStage"]["Horse_Area_4"], 4);
            TameHorseGameMgr.instance.addTameHorseArea(_m_dSceneObjs["Group_scene"]["GameStage"]["Horse_Area_5"], 5);
            TameHorseGameMgr.instance.addTameHorseArea(_m_dSceneObjs["Group_scene"]["GameStage"]["Horse_Area_6"], 6);
            TameHorseGameMgr.instance.addTameHorseArea(_m_dSceneObjs["Group_scene"]["GameStage"]["Horse_Area_7"], 7);
            TameHorseGameMgr.instance.addTameHorseArea(_m_dSceneObjs["Group_scene"]["GameStage"]["Horse_Area_8"], 8);
            TameHorseGameMgr.instance.addTameHorseArea(_m_dSceneObjs["Group_scene"]["GameStage"]["Horse_Area_9"], 9);

            TameHorseGameMgr.instance.setMultiStartPos(_m_dSceneObjs["Group_scene"]["GameStage"]["Multi_Start_Pos"]);
            TameHorseGameMgr.instance.setMultiEndPos(_m_dSceneObjs["Group_scene"]["GameStage"]["Multi_End_Pos"]);

            // The offset is reset only after every object is registered.
            TameHorseGameMgr.instance.resetMoveOffset();
        }

        protected override void onSceneDiscarded()
        {
            TameHorseGameMgr.instance.discard();
        }

        protected override void onActivateScene()
        {
            GUIAddSceneCloudBridge.instance.setCanHideWnd(null);
        }

        protected override void onSwitchEnterScene()
        {
            // Viewport setup runs on the next update instead of right away, and setInitDone
            // follows it in the same callback, so init is flagged only after the viewport rect is
            // computed.
            MGTask.doInNextUpdate(() => {
                TameHorseGameMgr.instance.initViewportRect();
                TameHorseGameMgr.instance.setInitDone();
            });
        }

        protected override void onSwitchQuitScene()
        {
            // On the next update the reset is handed to the manager through regInitDelegate
            // instead of being run at quit time.
            MGTask.doInNextUpdate(() => {
                TameHorseGameMgr.instance.regInitDelegate(() => {
                    TameHorseGameMgr.instance.resetGame();
                });
            });
        }

        protected override HashSet<string> ignoreGameObject()
        {
            return _m_sIgnoreGOSet;
        }

        protected override _IDefaultInputDealer getSceneInputerDealer(TDSceneRefObj sceneRef)
        {
            // A new dealer is created per call and bound to the scene ref and manager, so its
            // OnEnter can set up the camera.
            TameHorseClickInputDealer _dealer = new TameHorseClickInputDealer();
            _dealer.setSceneRef(sceneRef, TameHorseGameMgr.instance);

            return _dealer;
        }
    }
}
