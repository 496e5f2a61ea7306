/*
 * Lazily created singleton for the horse-taming entrance scene that also acts as its own
 * _ITameHorseMgr, scrolling the stage forward and recycling three map planes. Loading caches the
 * plane and stage transforms and zeroes the accumulated offset. Entering bumps a serial and starts
 * a MyUpdateTask that moves the stage every frame and reschedules itself. Quitting bumps the
 * serial again, so the running task sees a mismatch and stops. The input dealer passes this object
 * to TameHorseCameraContorller, which reads cameraOffset so the camera follows the movement.
 */
using FENTEDOR;
using ALPackage;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GTDAddSceneTameHorseEntrance : GTDAddSceneCustom, _ITameHorseMgr
    {
        public const long sceneId = 1200002;

        private static GTDAddSceneTameHorseEntrance _g_instance;

        public static GTDAddSceneTameHorseEntrance instance
        {
            get { return _g_instance == null ? _g_instance = new GTDAddSceneTameHorseEntrance() : _g_instance; }
        }

        private Transform _m_transMap1;
        private Transform _m_transMap2;
        private Transform _m_transMap3;
        private Transform _m_transUnitRoot;

        /// <summary>
        /// Generation counter; each enter or quit increments it, and a task keeps running only
        /// while its captured value still matches.
        /// </summary>
        private long _m_lMySerialize;

        /// <summary>
        /// Total distance moved since load; each task frame adds to it.
        /// </summary>
        private Vector3 _m_vMoveOffset;

        public Vector3 cameraOffset
        {
            get { return _m_vMoveOffset; }
        }

        /// <summary>
        /// Read from config on every access, so a changed speed or map length takes effect on the
        /// next frame.
        /// </summary>
        private float _m_fMoveSpeed
        {
            get { return HotfixRefdataCoreMgr.instance.tameHorseGeneralCore.entrance_td_scene_move_speed; }
        }

        private float _m_fMapLength
        {
            get { return HotfixRefdataCoreMgr.instance.tameHorseGeneralCore.entrance_td_scene_map_length; }
        }

        private readonly Vector3 _m_vMoveDir = Vector3.forward;

        protected override TDSceneRefObj getSceneRef()
        {
            return GRefdataCoreMgr.instance.tdSceneRefMap.getRef(sceneId, true);
        }

        protected override void onSceneLoaded()
        {
            _m_transMap1 = _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_1"].transform;
            _m_transMap2 = _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_2"].transform;
            _m_transMap3 = _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_3"].transform;
            _m_transUnitRoot = _m_dSceneObjs["Group_scene"]["GameStage"].transform; 
            _m_vMoveOffset = Vector3.zero;
        }

        protected override void onSceneDiscarded()
        {
        }

        protected override void onActivateScene()
        {
        }

        protected override void onSwitchEnterScene()
        {
            // Incrementing before starting the task invalidates any task left from an earlier
            // enter, so only one task keeps scrolling.
            _m_lMySerialize++;
            new MyUpdateTask(this).deal();
        }

        protected override void onSwitchQuitScene()
        {
            _m_lMySerialize++;
        }

        protected override HashSet<string> ignoreGameObject()
        {
            return null;
        }

        protected override _IDefaultInputDealer getSceneInputerDealer(TDSceneRefObj sceneRef)
        {
            TameHorseInputDealer _dealer = new TameHorseInputDealer();
            _dealer.setSceneRef(sceneRef, this);

            return _dealer;
        }

        class MyUpdateTask : _IALBaseMonoTask
        {
            private GTDAddSceneTameHorseEntrance _m_mgrRoot;

            private long _m_lCurSerialize;

            public MyUpdateTask(GTDAddSceneTameHorseEntrance _mgr)
            { 
                _m_mgrRoot = _mgr;
                // Captures the generation current at creation; deal compares it on every frame.
                _m_lCurSerialize = _m_mgrRoot._m_lMySerialize;
            }

            public void deal()
            {
                if (_m_lCurSerialize != _m_mgrRoot._m_lMySerialize) return;

                // This frame's distance is direction times speed times frame time; for example,
                // speed 5 at 0.02 s moves 0.1 along +z.
                Vector3 _moveOffset = _m_mgrRoot._m_vMoveDir * _m_mgrRoot._m_fMoveSpeed * Time.deltaTime;

                _m_mgrRoot._m_transUnitRoot.localPosition += _moveOffset;

                _m_mgrRoot._m_vMoveOffset += _moveOffset;

                _checkAndLoopMap(_m_mgrRoot._m_transMap1);
                _checkAndLoopMap(_m_mgrRoot._m_transMap2);
                _checkAndLoopMap(_m_mgrRoot._m_transMap3);

                // Reschedules itself for the next frame; only the serial check at the top ends the
                // loop.
                ALMonoTaskMgr.instance.addNextFrameTask(this);      
            }

            private void _checkAndLoopMap(Transform _map)
            {
                // A plane is recycled once its z is more than one map length behind the offset,
                // jumping forward three lengths past the other two; for example, with length 100
                // and offset 250, a plane at 100 (below 150) moves to 400.
                if (_map.localPosition.z < _m_mgrRoot._m_vMoveOffset.z - _m_mgrRoot._m_fMapLength)
                {
                    _map.localPosition += _m_mgrRoot._m_vMoveDir * _m_mgrRoot._m_fMapLength * 3f;
                }
            }
        }
    }
}
