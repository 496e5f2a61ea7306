/*
 * Runs a horse-catching minigame in which lassos are thrown on a map that keeps scrolling forward.
 * There is a single-player mode and a multi-unit round-up mode, and each runs on its own state
 * machine. A lazily created singleton holds the scene transforms, the player unit, the unit cache
 * and values read from configuration; the setup calls (maps, player, unit root, areas, start and
 * end positions, viewport rects) feed that shared state before startGame is used. startGame sends
 * the other mode's manager out, starts the chosen manager and launches a self-rescheduling
 * per-frame task that scrolls the units, recycles map tiles and ticks everything. A serial
 * counter, raised by startGame and resetGame, makes stale frame tasks and delayed callbacks drop
 * out.
 */
using System.Collections.Generic;
using RedBlueGames.LiteFSM.Hotfix;
using ALPackage;
using System;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Root manager that both mode managers and the input controller reach back into through its
    /// private fields. Through the interface it reports the camera offset as the sum of the
    /// accumulated scroll and the eased mode offset.
    /// </summary>
    public class TameHorseGameMgr : _ITameHorseMgr
    {
        /// <summary>
        /// DEFAULT is not a playable mode: startGame turns it into the current mode, or into SINGLE
        /// when no mode is active yet.
        /// </summary>
        public enum GameModel
        {
            NONE = 0,
            SINGLE,
            MULTI,
            DEFAULT = 3
        }

        /// <summary>
        /// Gate between player input and the active mode. isEnable is switched on only in the Enter
        /// of the single-mode MoveAndCatch state and the multi-mode WaitForInput state, and
        /// switched off in their Exit, so taps made during animations or server waits are dropped.
        /// </summary>
        public class TameHorseGameController
        {
            private bool _m_bIsEnable = false;

            private TameHorseGameMgr _m_mgrRoot;
            public bool isEnable
            {
                get { return _m_bIsEnable; }
                set { _m_bIsEnable = value; }
            }

            public TameHorseGameController(TameHorseGameMgr _mgr)
            {
                _m_mgrRoot = _mgr;
                _m_bIsEnable = false;
            }

            /// <summary>
            /// Turns a screen pixel position into a sideways move of the player on the scrolling
            /// ground. It needs the camera, the unit root and the player to exist, and works only
            /// in single mode.
            /// </summary>
            public void setMoveTarget(Vector3 _screenPos)
            {
                if (WCGCameraController.instance.controlCamera == null
                    || _m_mgrRoot._m_transUnitRoot == null
                    || _m_mgrRoot == null
                    || _m_mgrRoot._m_uPlayer == null) { return; }
                // Multi mode has no free movement, so move input is ignored there even while the
                // controller is enabled.
                if (!_m_bIsEnable || _m_mgrRoot._m_eModel != GameModel.SINGLE) { return; }
                // Normalizes pixels to viewport fractions; for example (960, 540) on a 1920x1080
                // screen becomes (0.5, 0.5). The clamps that follow pull touches outside the
                // screen onto its edge.
                Vector3 screenPos = new Vector2(_screenPos.x / Screen.width, _screenPos.y / Screen.height);
                screenPos.x = Mathf.Clamp01(screenPos.x);
                screenPos.y = Mathf.Clamp01(screenPos.y);
                Camera gameCamera = WCGCameraController.instance.controlCamera;
                Vector3 groundPos;
                // The ground hit is computed with the helper that matches the camera's projection,
                // on a plane at the unit root's world height.
                if (gameCamera.orthographic)
                {
                    groundPos = MGUtil.getGroundPosByOrthographicCamera(gameCamera.transform, gameCamera.orthographicSize, screenPos, _m_mgrRoot._m_transUnitRoot.position.y);
                }
                else
                {
                    groundPos = MGUtil.getGroundPosByPerspectiveCamera(gameCamera.transform, gameCamera.fieldOfView, screenPos, _m_mgrRoot._m_transUnitRoot.position.y);
                }
                // Units move in the unit root's local space, which slides forward every frame, so
                // the world hit point is brought into that space before it is used.
                groundPos = _m_mgrRoot._m_transUnitRoot.InverseTransformPoint(groundPos);
                // Only x is taken from the hit point. The player keeps its own y and z, so input
                // moves it across the track but never forward or back.
                _m_mgrRoot._m_uPlayer.moveTo(new Vector3(groundPos.x, _m_mgrRoot._m_uPlayer.pos.y, _m_mgrRoot._m_uPlayer.pos.z), null);
                _m_mgrRoot._m_uPlayer.hideMovableTip();
            }

            /// <summary>
            /// Forwards a lasso throw to the active mode's manager; each manager acts only while
            /// its input-waiting state is current. In single mode the player's directional motion
            /// is zeroed first so it is standing still when the lasso leaves.
            /// </summary>
            public void thowLasso(long _lassoId)
            {
                if (!_m_bIsEnable) { return; }
                if (_m_mgrRoot._m_eModel == GameModel.SINGLE)
                {
                    _m_mgrRoot._m_uPlayer.moveDir(Vector3.zero);
                    _m_mgrRoot._m_mgrSingleGame.throwLasso(_lassoId);
                }
                else if (_m_mgrRoot._m_eModel == GameModel.MULTI)
                {
                    _m_mgrRoot._m_mgrMultiGame.throwLasso(_lassoId);
                }
                // The movable tip is hidden after any accepted throw, whatever the mode.
                _m_mgrRoot._m_uPlayer.hideMovableTip();
            }
        }

        /// <summary>
        /// Per-frame driver created by startGame. It records the root serial at construction and
        /// re-queues itself for the next frame at the end of deal. Once startGame or resetGame
        /// raises the serial, the old task returns early without re-queuing and its chain ends, so
        /// only the newest task keeps scrolling.
        /// </summary>
        private class MyUpdateTask : _IALBaseMonoTask
        {
            private TameHorseGameMgr _m_mgrRoot;
            private long _m_lCurSerialize;
            /// <summary>
            /// SmoothDamp velocity for the mode offset; it lives on the task, so each new task
            /// starts easing from zero velocity.
            /// </summary>
            private Vector3 _m_vSmoothDampSpeed;
            public MyUpdateTask(TameHorseGameMgr _mgr)
            {
                _m_mgrRoot = _mgr;
                this._m_lCurSerialize = _m_mgrRoot._m_lMySerialize;
            }

            public void deal()
            {
                // A stale task stops here without scrolling or re-queuing.
                if (this._m_lCurSerialize != _m_mgrRoot._m_lMySerialize) { return; }
                // Forward scroll for this frame is speed × deltaTime × rate. For example, speed 4,
                // dt 0.02 and rate 1 give 0.08 along z. The catch-success slowdown lowers the rate
                // toward 0, which freezes the scroll.
                Vector3 moveStep = Vector3.forward * _m_mgrRoot._m_reffMapMoveSpeed * Time.deltaTime * _m_mgrRoot._m_fMapMoveRate;
                _m_mgrRoot._m_transUnitRoot.localPosition = _m_mgrRoot._m_transUnitRoot.localPosition + moveStep;
                // The running total of the scroll is kept separately, because the camera offset,
                // the tile recycling and the viewport setup all read it.
                _m_mgrRoot._m_vMoveOffset += moveStep;

                // The three map tiles form a chain that is recycled one tile at a time as the
                // scroll passes them.
                _checkAndLoopMap(_m_mgrRoot._m_transLoopMap1);
                _checkAndLoopMap(_m_mgrRoot._m_transLoopMap2);
                _checkAndLoopMap(_m_mgrRoot._m_transLoopMap3);

                // Both managers are ticked whatever the mode, so the one being switched away from
                // can finish its leave animation.
                _m_mgrRoot._m_mgrSingleGame.update();
                _m_mgrRoot._m_mgrMultiGame.update();
                if (_m_mgrRoot._m_uPlayer != null) { _m_mgrRoot._m_uPlayer.update(); };

                // The camera offset is eased after the units have moved, so it reflects this
                // frame's mode.
                _refreshCameraModeOffset();

                ALMonoTaskMgr.instance.addNextFrameTask(this);
            }

            /// <summary>
            /// A tile whose local z has fallen more than 1.5 map lengths behind the scroll total
            /// jumps forward 3 lengths, to the front of the chain. Example: length 10 and scroll z
            /// 26 give a threshold of 11, so a tile at z 10 moves to z 40.
            /// </summary>
            private void _checkAndLoopMap(Transform _map)
            {
                if (_map.localPosition.z < _m_mgrRoot._m_vMoveOffset.z - _m_mgrRoot._m_reffMapLength * 1.5f)
                {
                    _map.localPosition = _map.localPosition + Vector3.forward * _m_mgrRoot._m_reffMapLength * 3f;
                }
            }

            /// <summary>
            /// Eases the mode offset toward the multi-mode camera offset while MULTI is active and
            /// back toward zero otherwise, using the configured smooth time.
            /// </summary>
            private void _refreshCameraModeOffset()
            {
                Vector3 cur = _m_mgrRoot.gameModel == GameModel.MULTI
                    ? _m_mgrRoot._m_refvMultiGameCameraOffset : Vector3.zero;
                _m_mgrRoot._m_vModeOffset = Vector3.SmoothDamp(_m_mgrRoot._m_vModeOffset, cur,
                    ref _m_vSmoothDampSpeed, _m_mgrRoot._m_reffCameraMoveSmoothTime);
            }
        }

        /// <summary>
        /// Singleton, created on first access to instance. The constructor reads configuration, so
        /// the first access needs the reference data loaded.
        /// </summary>
        private static TameHorseGameMgr _g_instance = null;
        public static TameHorseGameMgr instance
        {
            get
            {
                if (_g_instance == null)
                {
                    _g_instance = new TameHorseGameMgr();
                }
                return _g_instance;
            }
        }
        /// <summary>
        /// The three map tiles, set by initMap. The update task reads them every frame, so initMap
        /// must run before startGame.
        /// </summary>
        private Transform _m_transLoopMap1;
        private Transform _m_transLoopMap2;
        private Transform _m_transLoopMap3;
        /// <summary>
        /// Player unit, created by initPlayerUnit and set to null by discard. Most states use it
        /// without a null check; only the update task checks it.
        /// </summary>
        private TameHorseGamePlayerUnit _m_uPlayer;

        /// <summary>
        /// Parent transform of all game units. The update task slides it forward every frame, and
        /// it defines the local space used for unit positions and the local viewport rect.
        /// </summary>
        private Transform _m_transUnitRoot;

        //ref
        private float _m_reffMapMoveSpeed;
        /// <summary>
        /// Map length: the distance used in the tile recycling rule, both for the 1.5-length
        /// threshold and the 3-length jump.
        /// </summary>
        private float _m_reffMapLength;
        /// <summary>
        /// Difference between the configured multi-mode camera position and the camera position of
        /// a fixed scene entry, used as the camera target offset in MULTI mode.
        /// </summary>
        private Vector3 _m_refvMultiGameCameraOffset;
        private float _m_reffCameraMoveSmoothTime;
        //mgr
        private TameHorseGameSingleMgr _m_mgrSingleGame;
        /// <summary>
        /// Both mode managers always exist. Only one is started at a time, but both are updated
        /// every frame.
        /// </summary>
        private TameHorseGameMultiMgr _m_mgrMultiGame;

        /// <summary>
        /// Init flag plus the delegates queued before init finished; setInitDone runs the queue
        /// once.
        /// </summary>
        private bool _m_bIsInited;
        private Action _m_dOnInitDone;

        /// <summary>
        /// Current mode: NONE after construction, discard and resetGame, otherwise the last mode
        /// startGame accepted.
        /// </summary>
        private GameModel _m_eModel;
        /// <summary>
        /// Multiplier on the map scroll speed: 1 normally, driven down to 0 while a successful
        /// catch plays out.
        /// </summary>
        private float _m_fMapMoveRate;
        /// <summary>
        /// Serial raised by startGame and resetGame. Frame tasks and delayed callbacks compare a
        /// captured copy against it and stop when it has changed.
        /// </summary>
        private long _m_lMySerialize;

        private TameHorseGameUnitCacheMgr _m_cacheUnits;

        private ActivityTameHorseComponent _m_compTameHorse => ModelUtil.tameHorseComponent;
        /// <summary>
        /// Ground area seen from the multi-mode camera in world coordinates, filled by
        /// initViewportRect. Its height sets how far ahead new horses spawn and how far an escaping
        /// horse runs.
        /// </summary>
        private Rect _m_rectWorldViewport;
        /// <summary>
        /// The same area in unit-root local coordinates. States use its xMin and xMax to send units
        /// off screen, its yMin as the near edge and its height as the lasso range.
        /// </summary>
        private Rect _m_rectUnitRootViewport;

        //offset
        private Vector3 _m_vMoveOffset;
        /// <summary>
        /// Camera offset specific to the mode, eased every frame by the update task.
        /// </summary>
        private Vector3 _m_vModeOffset;

        public TameHorseGameController inputController => _m_ctrl;
        private TameHorseGameController _m_ctrl;

        public GameModel gameModel => _m_eModel;

        public bool isInit => _m_bIsInited;

        /// <summary>
        /// Camera offset reported through the interface: the scroll total plus the eased mode
        /// offset.
        /// </summary>
        Vector3 _ITameHorseMgr.cameraOffset => _m_vMoveOffset + _m_vModeOffset;

        /// <summary>
        /// Creates both mode managers and the controller, and reads speeds, lengths and camera
        /// values from configuration. The mode starts as NONE with a map rate of 1 and serial 0.
        /// </summary>
        public TameHorseGameMgr()
        {
            _m_mgrSingleGame = new TameHorseGameSingleMgr(this);
            _m_mgrMultiGame = new TameHorseGameMultiMgr(this);
            _m_ctrl = new TameHorseGameController(this);
            _m_eModel = GameModel.NONE;
            _m_bIsInited = false;
            _m_dOnInitDone = null;
            _m_reffMapMoveSpeed = HotfixRefdataCoreMgr.instance.tameHorseGameCore.map_move_speed;
            _m_reffMapLength = HotfixRefdataCoreMgr.instance.tameHorseGameCore.map_length;
            _m_reffCameraMoveSmoothTime = HotfixRefdataCoreMgr.instance.tameHorseGameCore.camera_move_smooth_time;
            Vector3 cameraPos_base = GRefdataCoreMgr.instance.tdSceneRefMap.getRef(1200001L, true).camera_setting.cameraPosition;
            _m_refvMultiGameCameraOffset = HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_game_camera_pos - cameraPos_base;
            _m_fMapMoveRate = 1f;
            _m_lMySerialize = 0;
        }

        /// <summary>
        /// Stores the transforms of the three tiles that the update task recycles.
        /// </summary>
        public void initMap(RecursiveGameObject _map1, RecursiveGameObject _map2, RecursiveGameObject _map3)
        {
            this._m_transLoopMap1 = _map1.transform;
            this._m_transLoopMap2 = _map2.transform;
            this._m_transLoopMap3 = _map3.transform;
        }

        /// <summary>
        /// Clears the accumulated scroll total. The unit root and tiles are not moved here.
        /// </summary>
        public void resetMoveOffset()
        {
            _m_vMoveOffset = Vector3.zero;
        }

        /// <summary>
        /// Wraps the given scene object as the player unit.
        /// </summary>
        public void initPlayerUnit(RecursiveGameObject _player)
        {
            _m_uPlayer = new TameHorseGamePlayerUnit(_player);
        }

        /// <summary>
        /// Sets the unit root and creates a unit cache bound to it. Every horse, minister and lasso
        /// is later loaded through this cache, so this call must come before any unit is spawned.
        /// </summary>
        public void setGameUnitRoot(GameObject _unitRoot)
        {
            _m_transUnitRoot = _unitRoot.transform;
            _m_cacheUnits = new TameHorseGameUnitCacheMgr("tame_horse_unit", _unitRoot);
        }

        public void addTameHorseArea(RecursiveGameObject _horseArea, long _areaId)
        {
            _m_mgrSingleGame.addTameHorseArea(_horseArea, _areaId);
        }

        public void setMultiStartPos(RecursiveGameObject _startPos)
        {
            _m_mgrMultiGame.setMultiStartPos(_startPos);
        }

        public void setMultiEndPos(RecursiveGameObject _endPos)
        {
            _m_mgrMultiGame.setMultiEndPos(_endPos);
        }

        /// <summary>
        /// Computes both viewport rects for the multi-mode camera pose: the configured camera
        /// position plus the current scroll, with the live camera's direction and field of view.
        /// Uses the unit root, so setGameUnitRoot must come first.
        /// </summary>
        public void initViewportRect()
        {
            var tmpPos = HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_game_camera_pos + _m_vMoveOffset;
            var tmpDir = WCGCameraController.instance.controlCamera.transform.forward;
            var tmpFov = WCGCameraController.instance.controlCamera.fieldOfView;
            // Three viewport corners are projected onto the ground at the unit root's height:
            // (0,0), (1,1) and (0,1).
            Vector3 tmpStart = MGUtil.getGroundPosByPerspectiveCamera(tmpPos, tmpDir, tmpFov, new Vector2(0f, 0f), _m_transUnitRoot.position.y);
            Vector3 tmpEnd = MGUtil.getGroundPosByPerspectiveCamera(tmpPos, tmpDir, tmpFov, new Vector2(1f, 1f), _m_transUnitRoot.position.y);
            Vector3 tmpMid = MGUtil.getGroundPosByPerspectiveCamera(tmpPos, tmpDir, tmpFov, new Vector2(0f, 1f), _m_transUnitRoot.position.y);
            Vector3 tmpLocalStart = _m_transUnitRoot.InverseTransformPoint(tmpStart);
            Vector3 tmpLocalEnd = _m_transUnitRoot.InverseTransformPoint(tmpEnd);
            Vector3 tmpLocalMid = _m_transUnitRoot.InverseTransformPoint(tmpMid);
            // Width runs from the (0,1) corner to the (1,1) corner, measured along the top screen
            // edge; depth runs from the z of the (0,0) corner to the z of the (1,1) corner. The
            // local rect below uses the same construction on the converted points.
            _m_rectWorldViewport = new Rect(tmpMid.x, tmpStart.z, tmpEnd.x - tmpMid.x, tmpEnd.z - tmpStart.z);
            _m_rectUnitRootViewport = new Rect(tmpLocalMid.x, tmpLocalStart.z, tmpLocalEnd.x - tmpLocalMid.x, tmpLocalEnd.z - tmpLocalStart.z);

        }

        /// <summary>
        /// Sets the init flag once, runs the queued delegates once and then drops them. Later calls
        /// do nothing until discard clears the flag.
        /// </summary>
        public void setInitDone()
        {
            if (_m_bIsInited) { return; }
            _m_bIsInited = true;
            if (_m_dOnInitDone != null) { _m_dOnInitDone(); }
            _m_dOnInitDone = null;
        }

        /// <summary>
        /// Runs the delegate at once if init is already done; otherwise it is chained onto the
        /// pending multicast delegate. A null delegate is ignored.
        /// </summary>
        public void regInitDelegate(Action _delegate)
        {
            if (_delegate == null) { return; }
            if (_m_bIsInited) { _delegate(); }
            else
            {
                if (_m_dOnInitDone == null) { _m_dOnInitDone = _delegate; }
                else { _m_dOnInitDone += _delegate; }
            }
        }

        /// <summary>
        /// Tears down both managers, the player and the unit cache, and returns the mode, init flag
        /// and pending delegates to their starting values. The serial, the scroll total and the map
        /// transforms are not touched here.
        /// </summary>
        public void discard()
        {
            _m_mgrSingleGame.discard();
            _m_mgrMultiGame.discard();
            _m_uPlayer.discard();
            _m_uPlayer = null;
            _m_eModel = GameModel.NONE;
            _m_bIsInited = false;
            _m_dOnInitDone = null;
            _m_cacheUnits.discard();
        }

        /// <summary>
        /// Switches to a mode and reports whether the switch happened. With DEFAULT: from NONE it
        /// becomes SINGLE; while MULTI it stays MULTI, which then equals the current mode and
        /// returns false.
        /// </summary>
        public bool startGame(GameModel _newModel)
        {
            if (_newModel == GameModel.DEFAULT)
            {
                if (_m_eModel == GameModel.NONE)
                {
                    _newModel = GameModel.SINGLE;
                }
                else
                {
                    _newModel = _m_eModel;
                }
            }
            if (_m_eModel == _newModel)
            {
                return false;
            }
            // A manager is busy while one of its states is animating or waiting for the server, so
            // switching is refused until that finishes.
            if (_m_mgrSingleGame.isBusy || _m_mgrMultiGame.isBusy)
            {
                return false;
            }
            _m_eModel = _newModel;

            if (this._m_eModel == GameModel.SINGLE)
            {
                // Quick init when the multi manager holds no horses: single-mode horses then spawn
                // half a viewport ahead of their spots instead of a full one, which shortens their
                // run-in.
                bool isNeedQuickInit = _m_mgrMultiGame.horseCount <= 0;
                // The outgoing manager enters its leave state before the incoming one initializes.
                // Both keep being updated, so the leave and the entry play at the same time.
                _m_mgrMultiGame.switchGame();
                _m_mgrSingleGame.startGame(isNeedQuickInit);
            }
            else
            {
                _m_mgrSingleGame.switchGame();
                _m_mgrMultiGame.startGame();
            }
            // Raising the serial before creating the new task makes any earlier task stop on its
            // next frame, so only one scroll loop runs.
            _m_lMySerialize++;
            // deal is called directly, so the first scroll step happens in this frame rather than
            // the next.
            new MyUpdateTask(this).deal();
            return true;
        }

        /// <summary>
        /// Returns the game to idle: the raised serial ends the frame task and guarded delayed
        /// callbacks, the player goes back to its origin, and both managers drop their units and go
        /// to None. Areas, positions and the player unit are kept.
        /// </summary>
        public void resetGame()
        {
            _m_lMySerialize++;
            _m_eModel = GameModel.NONE;
            _m_uPlayer.setPos(_m_uPlayer.originPos);
            _m_mgrSingleGame.resetGame();
            _m_mgrMultiGame.resetGame();
        }

        /// <summary>
        /// Sets the scroll multiplier used by the frame task; the catch-success state drives it
        /// toward 0 and restores it to 1.
        /// </summary>
        public void setMapSpeedRate(float _rate)
        {
            _m_fMapMoveRate = _rate;
        }

        /// <summary>
        /// Looks up a horse only among the single-mode horses; a multi-mode horse object gives
        /// null.
        /// </summary>
        public TameHorseHorseRefObj getHorseRefByGo(GameObject _go)
        {
            return _m_mgrSingleGame.getHorseRefByGo(_go);
        }

        #region 多人围捕游戏处理

        /// <summary>
        /// Round-up mode. A row of minister units runs in front of the player; after the player
        /// throws, the server reports which horses were caught, and ministers lasso matching
        /// horses. Flow: None → Init → WaitForInput → LassoFlyAndHit → Init (ministers kept) →
        /// WaitForInput …; switchGame goes to AllLeave and then None.
        /// </summary>
        private class TameHorseGameMultiMgr
        {
            /// <summary>
            /// State ids. They must match each state's ID and the states given to the state machine
            /// in the constructor.
            /// </summary>
            public class MultiGameState
            {
                public const int None = 0;
                public const int Init = 1;
                public const int WaitForInput = 2;
                public const int LassoFlyAndHit = 3;
                public const int AllLeave = 4;
            }

            /// <summary>
            /// Idle state: no units are handled and Check keeps the machine here.
            /// </summary>
            class StateNone : IState
            {
                public int ID => MultiGameState.None;

                public void Enter(params object[] _params)
                {
                }

                public void Exit()
                {
                }

                public void Update(float _deltaTime)
                {
                }

                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    return MultiGameState.None;
                }
            }

            /// <summary>
            /// Spawns horses onto the staggered grid and, when asked, a fresh row of ministers,
            /// then moves the player to its stand-off spot. The state finishes when every
            /// load-and-move step has reported done.
            /// </summary>
            class StateInit : IState
            {
                private TameHorseGameMultiMgr _m_mgrMain;
                private bool _m_bIsInitDone;

                private int _m_iHorseCount;//再开始游戏时来实际配置的马的数量
                private int _m_iMinisterCount;

                /// <summary>
                /// Horse refs chosen once in the constructor; entry i is used for the i-th horse
                /// spawned.
                /// </summary>
                private List<TameHorseHorseRefObj> _m_listHorseRef;

                public StateInit(TameHorseGameMultiMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                    _m_bIsInitDone = false;
                    _m_iHorseCount = HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_horse_count;
                    _m_iMinisterCount = HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_minister_count;
                    _m_listHorseRef = new List<TameHorseHorseRefObj>();
                    // Fills the list round-robin from the configured horse refs. Mathf.Repeat
                    // wraps the index, so 5 horses over 3 refs use refs 0, 1, 2, 0, 1.
                    for (int i = 0; i < _m_iHorseCount; ++i)
                    {
                        int index = (int)Mathf.Repeat(i, HotfixRefdataCoreMgr.instance.tameHorseHorseCore.refList.Count);
                        _m_listHorseRef.Add(HotfixRefdataCoreMgr.instance.tameHorseHorseCore.refList[index]);
                    }
                }

                public int ID => MultiGameState.Init;

                /// <summary>
                /// The optional first parameter says whether to rebuild the ministers; it defaults
                /// to true. LassoFlyAndHit passes false, so the existing ministers stay and only
                /// the horses are replaced.
                /// </summary>
                public void Enter(params object[] _params)
                {
                    _m_mgrMain._m_bIsBusy = true;
                    bool isNeedMinisterInit = true;
                    if (_params.Length > 0)
                    {
                        isNeedMinisterInit = (bool)_params[0];
                    }
                    _m_bIsInitDone = false;
                    _m_mgrMain.discardAllHorse();
                    if (isNeedMinisterInit)
                    {
                        _m_mgrMain.discardAllMinister();
                    }
                    // Works on a copy of the grid because each spawned horse removes the slot it
                    // took.
                    List<Vector3> horsePosList = _m_mgrMain.getCopyOfHorsePositions();
                    // The number of horses spawned is the smaller of the grid slot count and the
                    // configured count.
                    int totalHorseCount = Mathf.Min(horsePosList.Count, _m_iHorseCount);
                    ALStepCounter stepCounter = new ALStepCounter();
                    // One step per horse, one per new minister and one for the player's move. For
                    // example, 6 horses and 4 new ministers give 11 steps. When all are done,
                    // Check moves on to WaitForInput.
                    stepCounter.chgTotalStepCount(totalHorseCount + (isNeedMinisterInit ? _m_iMinisterCount : 0) + 1);
                    stepCounter.regAllDoneDelegate(_setInitDone);
                    //init horse
                    long curSerialize = _m_mgrMain._m_mgrRoot._m_lMySerialize;
                    // curSerialize, captured just above, lets the delayed setRunning calls skip
                    // themselves if the game was restarted or reset in the meantime.
                    for (int i = 0; i < totalHorseCount; ++i)
                    {
                        if (horsePosList.Count == 0)
                        {
                            stepCounter.addDoneStepCount();
                        }
                        else
                        {
                            var tempHorseRef = _m_listHorseRef.TryGet(i);
                            if (tempHorseRef == null) { stepCounter.addDoneStepCount(); return; }
                            _m_mgrMain.addHorse(tempHorseRef, (_baseUnit) =>
                             {
                                 var horseUnit = _baseUnit as TameHorseGameHorseUnit;
                                 if (horseUnit == null) { stepCounter.addDoneStepCount(); return; }
                                 // Slots are drawn at random and removed, so no two horses share
                                 // one; a small random jitter is then added.
                                 int index = UnityEngine.Random.Range(0, horsePosList.Count);
                                 var rectifiedPos = horsePosList[index] + _m_mgrMain.getSalfPosOffset();
                                 horsePosList.RemoveAt(index);
                                 horseUnit.stopOffsetMove();
                                 // The horse is placed one world-viewport height farther along z
                                 // than its slot and then moves back onto it, so it runs into
                                 // view. Its move completion counts one step.
                                 horseUnit.setPos(new Vector3(rectifiedPos.x, 0f, rectifiedPos.z + _m_mgrMain._m_mgrRoot._m_rectWorldViewport.height));
                                 horseUnit.moveTo(new Vector3(rectifiedPos.x, 0f, rectifiedPos.z), stepCounter.addDoneStepCount);
                                 // The running animation starts after a random delay of 0 to 1, so
                                 // the horses do not move in lockstep.
                                 MGTask.doInUpdate(() =>
                                 {
                                     if (curSerialize != _m_mgrMain._m_mgrRoot._m_lMySerialize) { return; }
                                     horseUnit.setRunning();
                                 }, UnityEngine.Random.Range(0f, 1f));
                             });
                        }
                    }
                    //init minister
                    if (isNeedMinisterInit)
                    {
                        // Ministers are placed in load-completion order, alternating sides
                        // outward. With width w, the x offsets come out as −0.5w, +0.5w, −1.5w,
                        // +1.5w, and so on. placedCount increases before use, so each step is
                        // longer than the one before.
                        var sign = -1f;
                        var posXTemp = 0f;
                        var placedCount = 0;
                        var playerPos = _m_mgrMain._m_mgrRoot._m_uPlayer.originPos;
                        for (int i = 0; i < _m_iMinisterCount; ++i)
                        {
                            _m_mgrMain.addMinister(_baseUnit =>
                            {
                                var ministerUnit = _baseUnit as TameHorseGameMinisterUnit;
                                if (ministerUnit == null)
                                {
                                    return;
                                }
                                //计算坐标
                                posXTemp = posXTemp + sign * HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_minister_width * (++placedCount);
                                sign = sign * -1;
                                var xOffset = sign > 0
                                    ? posXTemp + HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_minister_width / 2
                                    : posXTemp - HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_minister_width / 2;
                                // The start spot is off screen: twice the final x offset out from
                                // the player, and one horse height short of the near edge of the
                                // local viewport. The minister then converges inward to its final
                                // x offset.
                                ministerUnit.setOriginPos(new Vector3(playerPos.x + xOffset * 2f, playerPos.y, _m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.yMin - HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_height));

                                ministerUnit.setPos(ministerUnit.originPos);
                                // The target z is random in a band whose edge is three horse
                                // heights in from the near edge and whose depth is the configured
                                // minister distance.
                                var balanceTemp = _m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.yMin + HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_height * 3;
                                var movementTemp = new Vector3(playerPos.x + xOffset, playerPos.y, UnityEngine.Random.Range(balanceTemp, balanceTemp - HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_minister_distance));
                                ministerUnit.moveTo(movementTemp, stepCounter.addDoneStepCount);
                                // The idle offset motion is anchored at the target, so later
                                // wandering stays around the minister's place in the row.
                                ministerUnit.setOffsetMoveOriginPos(movementTemp);

                                MGTask.doInUpdate(() =>
                                {
                                    if (curSerialize != _m_mgrMain._m_mgrRoot._m_lMySerialize) { return; }
                                    ministerUnit.setRunning();
                                }, UnityEngine.Random.Range(0f, 1f));
                            });
                        }
                    }
                    else
                    {
                        // Reused ministers are not moved; each only restarts running after its
                        // random delay.
                        for (int i = 0; i < _m_mgrMain._m_listMultiMinister.Count; ++i)
                        {
                            var ministerUnit = _m_mgrMain._m_listMultiMinister[i];

                            MGTask.doInUpdate(() =>
                            {
                                if (curSerialize != _m_mgrMain._m_mgrRoot._m_lMySerialize) { return; }
                                ministerUnit.setRunning();
                            }, UnityEngine.Random.Range(0f, 1f));

                        }
                    }
                    // The player keeps its x, takes its origin y and moves to one minister
                    // distance short of the viewport's near edge. Arriving there counts the final
                    // step.
                    _m_mgrMain._m_mgrRoot._m_uPlayer.moveTo(new Vector3(_m_mgrMain._m_mgrRoot._m_uPlayer.pos.x,
                            _m_mgrMain._m_mgrRoot._m_uPlayer.originPos.y,
                            _m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.yMin - HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_minister_distance),
                        stepCounter.addDoneStepCount);
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setRunning();
                }

                public void Exit()
                {
                    _m_bIsInitDone = false;
                    _m_mgrMain._m_bIsBusy = false;
                }

                public void Update(float _deltaTime)
                {
                }

                /// <summary>
                /// Moves on to WaitForInput once the step counter has called _setInitDone.
                /// </summary>
                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    if (_m_bIsInitDone) { return MultiGameState.WaitForInput; }
                    return MultiGameState.Init;
                }

                private void _setInitDone()
                {
                    _m_bIsInitDone = true;
                }
            }


        /// <summary>
        /// Enables input and starts the idle offset motion of every horse and minister. Only
        /// throwLasso moves the machine on from here.
        /// </summary>
        class StateWaitForInput : IState
            {
                private TameHorseGameMultiMgr _m_mgrMain;

                public StateWaitForInput(TameHorseGameMultiMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                }

                public int ID => MultiGameState.WaitForInput;

                public void Enter(params object[] _params)
                {
                    _m_mgrMain._m_mgrRoot.inputController.isEnable = true;
                    for (int i = 0; i < _m_mgrMain._m_listMultiHorse.Count; ++i)
                    {
                        _m_mgrMain._m_listMultiHorse[i].startOffsetMove();
                    }
                    for (int i = 0; i < _m_mgrMain._m_listMultiMinister.Count; ++i)
                    {
                        _m_mgrMain._m_listMultiMinister[i].startOffsetMove();
                    }
                }

                public void Exit()
                {
                    _m_mgrMain._m_mgrRoot.inputController.isEnable = false;
                }

                public void Update(float _deltaTime)
                {

                }

                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    return MultiGameState.WaitForInput;
                }
            }

            /// <summary>
            /// Sends the batch-catch request with the thrown lasso's id. When the server answers,
            /// each minister lassos one horse the answer names; after all have finished and the
            /// reward window is closed, the state returns to Init without rebuilding ministers.
            /// </summary>
            class StateLassoFlyAndHit : IState
            {
                private TameHorseGameMultiMgr _m_mgrMain;
                private List<TameHorseGameLassoUnit> _m_listLassoUnit;

                private long _m_lLassoId;

                /// <summary>
                /// Raised on every server answer and on Exit. Callbacks from an older answer, or
                /// arriving after the state has been left, see a mismatch and abandon their work.
                /// </summary>
                private long _m_lStateSerialize;
                private bool _m_bIsAllComplete;

                /// <summary>
                /// Links each flying lasso to its minister for rope drawing; the set marks lassos
                /// that have reached a horse.
                /// </summary>
                private Dictionary<TameHorseGameLassoUnit, TameHorseGameMinisterUnit> _m_dicLasso2Minister;
                private HashSet<TameHorseGameLassoUnit> _m_setHittedLasso;

                private List<CommonItemData> _m_listResultItem;
                private List<TameHorseHorseBatchInfo> _m_listResultHorse;

                public StateLassoFlyAndHit(TameHorseGameMultiMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                    _m_listLassoUnit = new List<TameHorseGameLassoUnit>();
                    _m_dicLasso2Minister = new Dictionary<TameHorseGameLassoUnit, TameHorseGameMinisterUnit>();
                    _m_setHittedLasso = new HashSet<TameHorseGameLassoUnit>();
                    _m_lStateSerialize = 0;
                    _m_bIsAllComplete = false;
                }

                public int ID => MultiGameState.LassoFlyAndHit;

                public void Enter(params object[] _params)
                {
                    _m_mgrMain._m_bIsBusy = true;
                    this._m_lLassoId = (long)_params[0];
                    _m_bIsAllComplete = false;
                    // The listener is registered before the request is sent, so the reply cannot
                    // arrive unheard; Exit removes it.
                    ALMsgSys.RegisterMsg((int)CLIMsg.SLI_BATCH_CATCH_HORSE_RESULT, _onGetHorseResult);
                    _m_mgrMain._m_compData.reqBatchCatchHorse(this._m_lLassoId);
                }

                public void Exit()
                {
                    _m_mgrMain._m_bIsBusy = false;
                    ALMsgSys.UnregisterMsg((int)CLIMsg.SLI_BATCH_CATCH_HORSE_RESULT, _onGetHorseResult);

                    // Raising the state serial before discarding the lassos stops any lasso load
                    // still pending from adding itself afterwards.
                    _m_lStateSerialize++;
                    for (int i = 0; i < _m_listLassoUnit.Count; ++i)
                    {
                        _m_listLassoUnit[i].discard();
                    }
                    _m_listLassoUnit.Clear();
                    _m_dicLasso2Minister.Clear();
                    _m_setHittedLasso.Clear();
                }

                /// <summary>
                /// Every frame, each lasso's rope is redrawn from its minister's hand. Once the
                /// lasso has hit, the rope also reaches the caught horse's lasso head point.
                /// </summary>
                public void Update(float _deltaTime)
                {
                    TameHorseGameLassoUnit unit = null;
                    for (int i = 0; i < this._m_listLassoUnit.Count; ++i)
                    {
                        unit = this._m_listLassoUnit[i];
                        unit.update();
                        if (_m_setHittedLasso.Contains(unit))
                        {
                            unit.updateRopePoint(this._m_dicLasso2Minister[unit].handPos, _m_dicLasso2Minister[unit].catchedHorse.lassoHeadPos);
                        }
                        else
                        {
                            unit.updateRopePoint(this._m_dicLasso2Minister[unit].handPos);
                        }
                    }
                }

                /// <summary>
                /// Leaves only after the reward window's close callback; the false parameter tells
                /// Init to keep the current ministers.
                /// </summary>
                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    if (this._m_bIsAllComplete)
                    {
                        _param = new object[] { false };
                        return MultiGameState.Init;
                    }
                    return MultiGameState.LassoFlyAndHit;
                }

                /// <summary>
                /// Runs when every minister's throw has finished. After a delay of 2 it queues the
                /// reward window with the result lists and a close callback; a changed root serial
                /// cancels it.
                /// </summary>
                private void _onLassoMoveComplete()
                {
                    long curSerialize = _m_mgrMain._m_mgrRoot._m_lMySerialize;
                    MGTask.doInUpdate(() =>
                    {
                        if (curSerialize != _m_mgrMain._m_mgrRoot._m_lMySerialize) { return; }
                        NPGUIQueueMgr.instance.AddNode(
                            new NPGGUICustomWndQueueNode(
                            "gui/act/tame.unity3d", "win_tame_gain_horse",
                            EALUIWndLayer.GUI_TEXTRUE_BASE,
                            new object[] { _m_listResultItem, _m_listResultHorse, new Action(_onWndClose) }));
                    }, 2);
                }

                /// <summary>
                /// Handles the server's batch result: parameter 0 is the reward item list and
                /// parameter 1 the caught-horse batches. An answer with fewer than two entries is
                /// logged and ignored.
                /// </summary>
                private void _onGetHorseResult(object[] _params)
                {
                    if (_params.Length < 2)
                    {
                        Debug.LogError("服务端返回的围捕结果有问题");
                        return;
                    }
                    _m_listResultItem = (List<CommonItemData>)_params[0];
                    _m_listResultHorse = (List<TameHorseHorseBatchInfo>)_params[1];
                    // Expands the batches into one ref id per caught horse. For example, {refId 7,
                    // count 2} and {refId 9, count 1} become [7, 7, 9].
                    List<long> filledHorseIds = new List<long>();
                    for (int i = 0; i < _m_listResultHorse.Count; ++i)
                    {
                        for (int j = 0; j < _m_listResultHorse[i].count; ++j)
                        {
                            filledHorseIds.Add(_m_listResultHorse[i].refId);
                        }
                    }
                    // Shared across all ministers in this answer so two ministers never target the
                    // same horse unit.
                    HashSet<TameHorseGameHorseUnit> horseDuplicationChecker = new HashSet<TameHorseGameHorseUnit>();
                    // Pads with −1 up to the minister count; with 5 ministers the list becomes [7,
                    // 7, 9, −1, −1]. A −1 means that minister catches nothing. When more horses
                    // were caught than there are ministers, the count is negative and nothing is
                    // added.
                    var fillCounter = _m_mgrMain._m_listMultiMinister.Count - filledHorseIds.Count;
                    for (int i = 0; i < fillCounter; ++i)
                    {
                        filledHorseIds.Add(-1);
                    }
                    ++_m_lStateSerialize;
                    var serialize = _m_lStateSerialize;
                    ALStepCounter stepCounter = new ALStepCounter();
                    // One step per minister. Ministers with no target count immediately; the
                    // others count when their lasso arrives.
                    stepCounter.chgTotalStepCount(_m_mgrMain._m_listMultiMinister.Count);
                    stepCounter.regAllDoneDelegate(_onLassoMoveComplete);
                    for (int i = 0; i < _m_mgrMain._m_listMultiMinister.Count; ++i)
                    {
                        TameHorseGameMinisterUnit ministerUnit = _m_mgrMain._m_listMultiMinister[i];
                        // Each minister draws a random remaining id; the nearest unclaimed horse
                        // with that ref id becomes its target.
                        var targetHorse = _findCatchHorse(ministerUnit, _getRandomCatchedHorseAndRemove(filledHorseIds), horseDuplicationChecker);
                        ministerUnit.setCatchedHorse(targetHorse);
                        if (targetHorse == null)
                        {
                            stepCounter.addDoneStepCount();
                            continue;
                        }
                        // The lasso unit is created only when the minister's throw animation calls
                        // back, and added to the tracking lists only once it has loaded.
                        ministerUnit.throwLasso(0, () =>
                        {
                            if (serialize != _m_lStateSerialize) { return; }
                            ministerUnit.stopOffsetMove();
                            var lassoUnit = new TameHorseGameLassoUnit(_m_mgrMain._m_mgrRoot._m_cacheUnits);
                            lassoUnit.loadUnit((_lasso) =>
                            {
                                if (serialize != _m_lStateSerialize)
                                {
                                    _lasso.discard();
                                    return;
                                }
                                var _lassoUnit = (TameHorseGameLassoUnit)_lasso;
                                _m_listLassoUnit.Add(_lassoUnit);
                                _m_dicLasso2Minister.Add(_lassoUnit, ministerUnit);
                                _lassoUnit.setLassoShow(true);
                                var startPos = ministerUnit.pos;
                                // The lasso flies to the target horse. Without a target it flies
                                // straight along the minister's lasso direction for one local
                                // viewport height.
                                var endPos = ministerUnit.catchedHorse != null ?
                                        ministerUnit.catchedHorse.pos : startPos + ministerUnit.lassoForward * _m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.height;
                                _lassoUnit.setPos(startPos);
                                _lassoUnit.moveTo(endPos, () =>
                                {
                                    // On arrival, a lasso that reached a horse marks the horse
                                    // caught, stops its offset motion and stays for rope drawing.
                                    // A lasso that reached nothing is removed and discarded, and
                                    // the minister resumes running.
                                    if (ministerUnit.catchedHorse != null)
                                    {
                                        _m_setHittedLasso.Add(_lassoUnit);
                                        _lassoUnit.setLassoShow(false);
                                        ministerUnit.catchedHorse.setBeCatched();
                                        ministerUnit.catchedHorse.stopOffsetMove();
                                    }
                                    else
                                    {
                                        _m_listLassoUnit.Remove(_lassoUnit);
                                        _lassoUnit.discard();
                                        ministerUnit.setRunning();
                                    }
                                    stepCounter.addDoneStepCount();
                                });
                            });
                        });
                    }
                }

                private void _onWndClose()
                {
                    _m_bIsAllComplete = true;
                }

                /// <summary>
                /// Returns the nearest horse, by squared distance to the minister, whose ref id
                /// matches and that no other minister has claimed, and claims it. Ids of 0 or
                /// below, the padding value, give null. The sort runs on a copy so the shared horse
                /// list keeps its order.
                /// </summary>
                private TameHorseGameHorseUnit _findCatchHorse(TameHorseGameMinisterUnit _ministerUnit, long _horseId, HashSet<TameHorseGameHorseUnit> _duplicationChecker)
                {
                    if (_horseId <= 0) { return null; }
                    var list = new List<TameHorseGameHorseUnit>(_m_mgrMain._m_listMultiHorse);
                    list.Sort((_a, _b) =>
                    {
                        var dis_a = (_a.pos - _ministerUnit.pos).sqrMagnitude;
                        var dis_b = (_b.pos - _ministerUnit.pos).sqrMagnitude;
                        if (dis_a < dis_b) { return -1; }
                        else if (dis_a > dis_b) { return 1; }
                        return 0;
                    });
                    for (int i = 0; i < list.Count; ++i)
                    {
                        var horse = list[i];
                        if (horse.baseRef.id == _horseId && !_duplicationChecker.Contains(horse))
                        {
                            _duplicationChecker.Add(horse);
                            return horse;
                        }
                    }
                    return null;
                }

                /// <summary>
                /// Removes and returns a random entry; gives −1 when the list is null or empty.
                /// </summary>
                private long _getRandomCatchedHorseAndRemove(List<long> list)
                {
                    if (list == null || list.Count == 0) { return -1; }
                    var index = UnityEngine.Random.Range(0, list.Count);
                    var ret = list[index];
                    list.RemoveAt(index);
                    return ret;
                }
            }

            /// <summary>
            /// Clears the round-up: horses run out past the nearer side edge, ministers return to
            /// their off-screen start, and the player is put at the stand-off spot and walks back
            /// to its origin. When both lists are empty it finishes at once without moving the
            /// player.
            /// </summary>
            class StateAllLeave : IState
            {
                private TameHorseGameMultiMgr _m_mgrMain;
                private bool _m_bIsLeaveDone;

                public StateAllLeave(TameHorseGameMultiMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                    _m_bIsLeaveDone = false;
                }

                public int ID => MultiGameState.AllLeave;

                public void Enter(params object[] _params)
                {
                    _m_mgrMain._m_bIsBusy = true;
                    _m_bIsLeaveDone = false;
                    var totalCount = _m_mgrMain._m_listMultiHorse.Count + _m_mgrMain._m_listMultiMinister.Count;
                    if (totalCount == 0)
                    {
                        _m_bIsLeaveDone = true;
                        return;
                    }
                    ALStepCounter stepCounter = new ALStepCounter();
                    // One step per horse and minister plus one for the player's walk.
                    stepCounter.chgTotalStepCount(totalCount + 1);
                    stepCounter.regAllDoneDelegate(_setLeaveDone);
                    //horse
                    TameHorseGameHorseUnit horseUnit = null;
                    // Horses at x ≤ 0 leave past the left edge, the others past the right, ending
                    // one full width (twice half width) beyond the viewport edge.
                    for (int i = 0; i < _m_mgrMain._m_listMultiHorse.Count; ++i)
                    {
                        horseUnit = _m_mgrMain._m_listMultiHorse[i];
                        horseUnit.stopOffsetMove();
                        horseUnit.useRotationWhenMove();
                        if (horseUnit.pos.x <= 0)
                        {
                            horseUnit.moveTo(new Vector3(_m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.xMin - horseUnit.halfWidth * 2, 0, horseUnit.pos.z)
                                , stepCounter.addDoneStepCount);
                        }
                        else
                        {
                            horseUnit.moveTo(new Vector3(_m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.xMax + horseUnit.halfWidth * 2, 0, horseUnit.pos.z)
                                , stepCounter.addDoneStepCount);
                        }
                    }
                    //minister
                    for (int i = 0; i < _m_mgrMain._m_listMultiMinister.Count; ++i)
                    {
                        var ministerUnit = _m_mgrMain._m_listMultiMinister[i];
                        ministerUnit.stopOffsetMove();
                        ministerUnit.moveTo(ministerUnit.originPos, stepCounter.addDoneStepCount);
                    }
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setPos(new Vector3(_m_mgrMain._m_mgrRoot._m_uPlayer.originPos.x,
                            _m_mgrMain._m_mgrRoot._m_uPlayer.originPos.y,
                            _m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.yMin - HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_minister_distance));
                    _m_mgrMain._m_mgrRoot._m_uPlayer.moveTo(_m_mgrMain._m_mgrRoot._m_uPlayer.originPos, stepCounter.addDoneStepCount);
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setRunning();
                }

                /// <summary>
                /// Units are discarded only on leaving the state, after they have walked off
                /// screen.
                /// </summary>
                public void Exit()
                {
                    _m_mgrMain._m_bIsBusy = false;

                    _m_mgrMain.discardAllHorse();
                    _m_mgrMain.discardAllMinister();
                }

                public void Update(float _deltaTime)
                {

                }

                /// <summary>
                /// Goes back to None once every leave step has reported done.
                /// </summary>
                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    if (_m_bIsLeaveDone) { return MultiGameState.None; }
                    return MultiGameState.AllLeave;
                }

                private void _setLeaveDone()
                {
                    _m_bIsLeaveDone = true;
                }
            }

            /// <summary>
            /// Grid cell sizes: the configured horse width and height, each widened by twice the
            /// jitter radius so jittered horses in neighbouring slots do not overlap.
            /// </summary>
            private float _m_reffHorseUnitWidth;
            private float _m_reffHorseUnitHeight;
            private float _m_reffHorseOffsetRadius;
            private List<TameHorseGameMinisterUnit> _m_listMultiMinister;
            private List<TameHorseGameHorseUnit> _m_listMultiHorse;
            private Transform _m_transHorseStartPos;
            private Transform _m_transHorseEndPos;
            /// <summary>
            /// Set by Init, LassoFlyAndHit and AllLeave, and cleared in their Exit. startGame
            /// refuses to switch modes while it is set.
            /// </summary>
            private bool _m_bIsBusy;
            public bool isBusy => _m_bIsBusy;
            private TameHorseGameMgr _m_mgrRoot;
            private StateMachine _m_stateMachine;

            private ActivityTameHorseComponent _m_compData => _m_mgrRoot._m_compTameHorse;

            /// <summary>
            /// Staggered grid of horse slots in the local coordinates of the start and end
            /// transforms, built by _initMultiHorsePosList.
            /// </summary>
            private List<Vector3> _m_listHorsePositions;

            /// <summary>
            /// Number of multi-mode horse units; startGame uses 0 here to choose a quick
            /// single-mode init.
            /// </summary>
            public int horseCount => _m_listMultiHorse.Count;

            public TameHorseGameMultiMgr(TameHorseGameMgr _mgr)
            {
                _m_mgrRoot = _mgr;
                _m_listMultiMinister = new List<TameHorseGameMinisterUnit>();
                _m_listMultiHorse = new List<TameHorseGameHorseUnit>();
                _m_listHorsePositions = new List<Vector3>();
                _m_reffHorseOffsetRadius = HotfixRefdataCoreMgr.instance.tameHorseGameCore.multi_horse_offset_radius;
                _m_reffHorseUnitWidth = HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_unit_width + _m_reffHorseOffsetRadius * 2;
                _m_reffHorseUnitHeight = HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_unit_height + _m_reffHorseOffsetRadius * 2;
                // The machine starts in None; states are looked up by the ids in MultiGameState.
                _m_stateMachine = new StateMachine(
                    new IState[] {
                    new StateNone(),
                    new StateInit(this),
                    new StateWaitForInput(this),
                    new StateLassoFlyAndHit(this),
                    new StateAllLeave(this) },
                    MultiGameState.None);
                _m_bIsBusy = false;
            }

            /// <summary>
            /// Enters Init with no parameter, so ministers are rebuilt.
            /// </summary>
            public void startGame()
            {
                _m_stateMachine.ChangeState(MultiGameState.Init);
            }

            /// <summary>
            /// Sends everything off screen through AllLeave, which ends in None.
            /// </summary>
            public void switchGame()
            {
                _m_stateMachine.ChangeState(MultiGameState.AllLeave);
            }

            /// <summary>
            /// Drops all units at once and goes straight to None, with no leave animation.
            /// </summary>
            public void resetGame()
            {
                discardAllHorse();
                discardAllMinister();
                _m_stateMachine.ChangeState(MultiGameState.None);
            }

            /// <summary>
            /// The state machine runs first, so a state change this frame is in place before the
            /// units update.
            /// </summary>
            public void update()
            {
                _m_stateMachine.Update(Time.deltaTime);
                for (int i = 0; i < _m_listMultiHorse.Count; ++i)
                {
                    _m_listMultiHorse[i].update();
                }
                for (int i = 0; i < _m_listMultiMinister.Count; ++i)
                {
                    _m_listMultiMinister[i].update();
                }
            }

            /// <summary>
            /// Each setter tries to build the grid; the build happens only once both the start and
            /// end transforms are set.
            /// </summary>
            public void setMultiStartPos(RecursiveGameObject _startPos)
            {
                this._m_transHorseStartPos = _startPos.transform;
                _initMultiHorsePosList();
            }

            public void setMultiEndPos(RecursiveGameObject _endPos)
            {
                this._m_transHorseEndPos = _endPos.transform;
                _initMultiHorsePosList();
            }

            /// <summary>
            /// Accepted only while waiting for input; the lasso id is passed on to LassoFlyAndHit's
            /// Enter.
            /// </summary>
            public void throwLasso(long _lassoId)
            {
                if (this._m_stateMachine.CurrentStateId == MultiGameState.WaitForInput)
                {
                    this._m_stateMachine.ChangeState(MultiGameState.LassoFlyAndHit, _lassoId);
                }
            }

            /// <summary>
            /// Returns a copy so Init can remove taken slots without touching the stored grid.
            /// </summary>
            public List<Vector3> getCopyOfHorsePositions()
            {
                return new List<Vector3>(_m_listHorsePositions);
            }

            /// <summary>
            /// The unit is added to the list right away, before loading has finished, and is
            /// returned. The completion callback fires later with the loaded unit.
            /// </summary>
            public TameHorseGameHorseUnit addHorse(TameHorseHorseRefObj _horseRef, Action<TameHorseGameLoadableBaseUnit> _complete)
            {
                var horseUnit = new TameHorseGameHorseUnit(_m_mgrRoot._m_cacheUnits, _horseRef);
                horseUnit.loadUnit(_complete);
                this._m_listMultiHorse.Add(horseUnit);
                return horseUnit;
            }

            public TameHorseGameMinisterUnit addMinister(Action<TameHorseGameLoadableBaseUnit> _complete)
            {
                var ministerUnit = new TameHorseGameMinisterUnit(_m_mgrRoot._m_cacheUnits);
                ministerUnit.loadUnit(_complete);
                this._m_listMultiMinister.Add(ministerUnit);
                return ministerUnit;
            }

            public void discardAllHorse()
            {
                for (int i = 0; i < _m_listMultiHorse.Count; ++i)
                {
                    _m_listMultiHorse[i].discard();
                }
                _m_listMultiHorse.Clear();
            }

            public void discardAllMinister()
            {
                for (int i = 0; i < _m_listMultiMinister.Count; ++i)
                {
                    _m_listMultiMinister[i].discard();
                }
                _m_listMultiMinister.Clear();
            }

            public void discard()
            {
                discardAllHorse();
                discardAllMinister();
                _m_transHorseStartPos = null;
                _m_transHorseEndPos = null;
                _m_listHorsePositions.Clear();
            }

            /// <summary>
            /// Random jitter within the offset radius: a point in the unit circle scaled by the
            /// radius, placed on the x–z plane.
            /// </summary>
            public Vector3 getSalfPosOffset()
            {
                var randPos = UnityEngine.Random.insideUnitCircle * _m_reffHorseOffsetRadius;
                return new Vector3(randPos.x, 0, randPos.y);
            }

            /// <summary>
            /// Builds a staggered grid from the start to the end transform. Points in a row are
            /// 2×width apart, and each new row is half a height further in z with its x shifted by
            /// one width on alternate rows. Example: start x 0, end x 10, width 2 gives row x
            /// values 0,4,8 then 2,6,10 then 0,4,8. The guard against zero sizes keeps the loop
            /// from never ending.
            /// </summary>
            private void _initMultiHorsePosList()
            {
                if (_m_transHorseStartPos == null || _m_transHorseEndPos == null
                    || _m_reffHorseUnitWidth == 0 || _m_reffHorseUnitHeight == 0) { return; }
                var startPos = _m_transHorseStartPos.localPosition;
                int counterW = 0;
                while (true)
                {
                    _m_listHorsePositions.Add(startPos);
                    startPos += Vector3.right * _m_reffHorseUnitWidth * 2;
                    if (startPos.x > _m_transHorseEndPos.localPosition.x)
                    {
                        startPos = new Vector3(_m_transHorseStartPos.localPosition.x + (counterW % 2 == 0 ? _m_reffHorseUnitWidth : 0), 0, startPos.z + _m_reffHorseUnitHeight / 2);
                        counterW++;
                    }
                    // Stops once a newly started row passes the end z; a row exactly at the end z
                    // is still filled.
                    if (startPos.z > _m_transHorseEndPos.localPosition.z)
                    {
                        break;
                    }
                }

            }

        }



        #endregion

        #region 单人游戏处理

        /// <summary>
        /// Single-player mode. The player moves sideways and throws a lasso at horses placed in
        /// configured areas, and the server decides each catch. Flow: None → Init → MoveAndCatch →
        /// LassoFly → LassoHit → CatchSucceed or CatchFailed → Init, or LassoFly → LassoMiss →
        /// MoveAndCatch; switchGame goes to HorseLeave and then None.
        /// </summary>
        private class TameHorseGameSingleMgr
        {
            private class SingleGameState
            {
                public const int None = 0;
                public const int Init = 1;
                public const int MoveAndCatch = 2;
                public const int LassoFly = 3;
                public const int LassoHit = 4;
                public const int LassoMiss = 5;
                public const int CatchSucceed = 6;
                public const int CatchFailed = 7;
                public const int HorseLeave = 8;
            }
            /// <summary>
            /// Idle state: no units are handled and Check keeps the machine here.
            /// </summary>
            class StateNone : IState
            {
                public int ID => SingleGameState.None;

                public void Enter(params object[] _params)
                {
                }

                public void Exit()
                {
                }

                public void Update(float _deltaTime)
                {
                }

                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    return SingleGameState.None;
                }
            }

            /// <summary>
            /// Spawns one horse unit per horse held in the activity data, each in its own area, and
            /// finishes when all have run in. With no horses the state is done at once.
            /// </summary>
            class StateInit : IState
            {
                private TameHorseGameSingleMgr _m_mgrMain;

                private bool _m_bIsInitDone;

                /// <summary>
                /// Kept between entries: it is only overwritten when Enter receives a parameter, so
                /// entries without one reuse the last value.
                /// </summary>
                private bool _m_bIsUseQuickInit;

                public StateInit(TameHorseGameSingleMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                    _m_bIsInitDone = false;
                }

                public int ID => SingleGameState.Init;

                public void Enter(params object[] _params)
                {
                    if (_params != null && _params.Length != 0)
                    {
                        _m_bIsUseQuickInit = (bool)_params[0];
                    }
                    _m_mgrMain._m_bIsBusy = true;
                    _m_bIsInitDone = false;
                    _m_mgrMain.discardAllHorse();
                    if (_m_mgrMain._m_compData.horseCount == 0)
                    {
                        _m_bIsInitDone = true;
                    }
                    else
                    {
                        ALStepCounter stepCounter = new ALStepCounter();
                        // One step per horse reported by the activity data; each horse's move
                        // completion counts one.
                        stepCounter.chgTotalStepCount(_m_mgrMain._m_compData.horseCount);
                        stepCounter.regAllDoneDelegate(_setInitDone);
                        // Horses spawn one world-viewport height farther along z than their spot,
                        // or half of that on a quick init, and run back to it.
                        float horseZOffset = _m_mgrMain._m_mgrRoot._m_rectWorldViewport.height;
                        if (_m_bIsUseQuickInit) { horseZOffset = horseZOffset / 2; }
                        _m_mgrMain._m_compData.dealAllHorseListSync((_horse) =>
                        {
                            var area = _m_mgrMain.getHorseAreaById(_horse.areaId);
                            _m_mgrMain.addHorse(_horse.baseRef, area, (_baseUnit) =>
                              {
                                  var horseUnit = _baseUnit as TameHorseGameHorseUnit;
                                  if (horseUnit == null) { return; }
                                  // The spot comes from the horse's area, keyed by the horse's
                                  // unique id.
                                  Vector3 randomPos = area.getRandomPos(_horse.uniqueId);
                                  horseUnit.stopOffsetMove();
                                  horseUnit.setPos(new Vector3(randomPos.x, 0f, randomPos.z + horseZOffset));
                                  horseUnit.moveTo(new Vector3(randomPos.x, 0f, randomPos.z), stepCounter.addDoneStepCount);
                                  MGTask.doInUpdate(() =>
                                  {
                                      horseUnit.setRunning();
                                  }, UnityEngine.Random.Range(0f, 1f));
                              });
                        });
                    }

                    // During init the lasso direction tip stays hidden and the player keeps
                    // running.
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setLassoDirTipShowState(false);
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setRunning();
                }

                public void Exit()
                {
                    _m_bIsInitDone = false;
                    _m_mgrMain._m_bIsBusy = false;
                }

                public void Update(float _deltaTime)
                {
                }

                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    if (_m_bIsInitDone) { return SingleGameState.MoveAndCatch; }
                    return SingleGameState.Init;
                }

                private void _setInitDone()
                {
                    _m_bIsInitDone = true;
                }
            }

            /// <summary>
            /// Input phase: enables the controller, shows the lasso direction tip and starts the
            /// horses' idle offset motion. Only throwLasso moves the machine on from here.
            /// </summary>
            class StateMoveAndCatch : IState
            {
                private TameHorseGameSingleMgr _m_mgrMain;
                /// <summary>
                /// Set in the constructor and never reset, so the movable tip is shown only on the
                /// first entry for the life of this manager.
                /// </summary>
                private bool _m_bIsFirstEnter;

                public StateMoveAndCatch(TameHorseGameSingleMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                    _m_bIsFirstEnter = true;
                }

                public int ID => SingleGameState.MoveAndCatch;

                public void Enter(params object[] _params)
                {
                    _m_mgrMain._m_mgrRoot.inputController.isEnable = true;
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setLassoDirTipShowState(true);
                    if (_m_bIsFirstEnter)
                    {
                        _m_bIsFirstEnter = false;
                        _m_mgrMain._m_mgrRoot._m_uPlayer.showMovableTip();
                    }
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setRunning();
                    for (int i = 0; i < _m_mgrMain._m_listSingleHorse.Count; ++i)
                    {
                        _m_mgrMain._m_listSingleHorse[i].startOffsetMove();
                    }
                }

                public void Exit()
                {
                    _m_mgrMain._m_mgrRoot.inputController.isEnable = false;
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setLassoDirTipShowState(false);
                }

                public void Update(float _deltaTime)
                {

                }

                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    return SingleGameState.MoveAndCatch;
                }
            }

            /// <summary>
            /// Plays the throw, then flies a lasso along the player's lasso direction. It stops at
            /// the nearest horse the path crosses, or at full range if it crosses none.
            /// </summary>
            class StateLassoFly : IState
            {
                private TameHorseGameSingleMgr _m_mgrMain;
                private long _m_lLassoId;
                private float _m_fLassoDir;
                private Vector3 _m_vLassoForward;
                private long _m_lStateSerialize;
                private TameHorseGameLassoUnit _m_uLasso;
                private TameHorseGameHorseUnit _m_uHitHorse;
                private bool _m_bIsLassoMoveComplete;
                public StateLassoFly(TameHorseGameSingleMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                }

                public int ID => SingleGameState.LassoFly;

                public void Enter(params object[] _params)
                {
                    _m_mgrMain._m_bIsBusy = true;
                    // The parameters come from throwLasso: lasso id, lasso direction angle and
                    // forward vector, all captured at the moment of the throw.
                    this._m_lLassoId = (long)_params[0];
                    _m_fLassoDir = (float)_params[1];
                    _m_vLassoForward = (Vector3)_params[2];
                    _m_uHitHorse = null;
                    _m_bIsLassoMoveComplete = false;
                    // The serial is raised on Enter and on Exit, so a throw callback or lasso load
                    // finishing after the state has been left discards itself.
                    long serialize = ++_m_lStateSerialize;
                    _m_mgrMain._m_mgrRoot._m_uPlayer.throwLasso(_m_fLassoDir, () =>
                    {
                        if (serialize != _m_lStateSerialize) { return; }
                        var lassoUnit = new TameHorseGameLassoUnit(_m_mgrMain._m_mgrRoot._m_cacheUnits);
                        lassoUnit.loadUnit((_lasso) =>
                        {
                            if (serialize != _m_lStateSerialize)
                            {
                                _lasso.discard();
                                return;
                            }
                            _m_uLasso = (TameHorseGameLassoUnit)_lasso;
                            _m_uLasso.setLassoShow(true);
                            var vLassoStartPos = _m_mgrMain._m_mgrRoot._m_uPlayer.lassoPos;
                            // Full lasso range is one local viewport height along the forward
                            // vector from the player's lasso point.
                            var vLassoEndPos = vLassoStartPos + _m_vLassoForward * _m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.height;

                            TameHorseGameHorseUnit tempHitHorse = null;
                            Vector3 tempHitPos = Vector3.zero;
                            float distance = float.PositiveInfinity;
                            // Each horse tests the segment against itself. The hit with the
                            // smallest squared distance from the lasso's start wins, so the
                            // nearest horse along the path is caught even if the list order
                            // differs.
                            for (int i = 0; i < _m_mgrMain._m_listSingleHorse.Count; ++i)
                            {
                                tempHitHorse = _m_mgrMain._m_listSingleHorse[i];
                                Vector3 tempHitPos_Indep = Vector3.zero;
                                if (tempHitHorse.isHitMe(vLassoStartPos, vLassoEndPos, out tempHitPos_Indep))
                                {
                                    var sqrDis = (tempHitPos_Indep - vLassoStartPos).sqrMagnitude;
                                    if (sqrDis < distance)
                                    {
                                        _m_uHitHorse = tempHitHorse;
                                        tempHitPos = tempHitPos_Indep;
                                        distance = sqrDis;
                                    }
                                }
                            }
                            Vector3 vLassoMoveEndPos;
                            if (_m_uHitHorse != null)
                            {
                                vLassoMoveEndPos = tempHitPos;
                            }
                            else
                            {
                                vLassoMoveEndPos = vLassoEndPos;
                            }
                            _m_uLasso.setPos(vLassoStartPos);
                            _m_uLasso.moveTo(vLassoMoveEndPos, _onLassoMoveEnd);
                        });
                    });
                }

                public void Exit()
                {
                    _m_lStateSerialize++;
                    _m_mgrMain._m_bIsBusy = false;
                    if (_m_uLasso != null)
                    {
                        _m_uLasso.discard();
                    }
                    _m_uLasso = null;
                    _m_uHitHorse = null;
                }

                public void Update(float _deltaTime)
                {
                    if (_m_uLasso != null)
                    {
                        _m_uLasso.update();
                        _m_uLasso.updateRopePoint(_m_mgrMain._m_mgrRoot._m_uPlayer.handPos);
                    }
                }

                /// <summary>
                /// After the lasso has arrived, a hit passes the lasso id and the horse on to
                /// LassoHit, and a miss goes to LassoMiss.
                /// </summary>
                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    if (_m_bIsLassoMoveComplete)
                    {
                        if (_m_uHitHorse != null)
                        {
                            _param = new object[] { _m_lLassoId, _m_uHitHorse };
                            return SingleGameState.LassoHit;
                        }
                        else
                        {
                            return SingleGameState.LassoMiss;
                        }
                    }
                    return SingleGameState.LassoFly;
                }

                private void _onLassoMoveEnd()
                {
                    _m_bIsLassoMoveComplete = true;
                }
            }

            /// <summary>
            /// Holds the hit horse while the server decides. A fresh lasso is tied to the horse,
            /// every other horse runs off sideways away from it, and the catch request is sent with
            /// the horse's area id.
            /// </summary>
            class StateLassoHit : IState
            {
                private TameHorseGameSingleMgr _m_mgrMain;
                private TameHorseGameHorseUnit _m_uHitHorse;
                private TameHorseGameLassoUnit _m_uLasso;

                private long _m_lLassoId;
                private long _m_lStateSerialize;
                private bool _m_bIsNetChecked;
                private bool _m_bCatchResult;
                private List<CommonItemData> _m_listCatchReward;
                public StateLassoHit(TameHorseGameSingleMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                }

                public int ID => SingleGameState.LassoHit;

                public void Enter(params object[] _params)
                {
                    _m_mgrMain._m_bIsBusy = true;
                    _m_lLassoId = (long)_params[0];
                    _m_uHitHorse = (TameHorseGameHorseUnit)_params[1];
                    // The listener is registered before the request is sent; Exit removes it.
                    ALMsgSys.RegisterMsg((int)CLIMsg.SLI_CATCH_HORSE_RESULT, _onCatchHorseResult);
                    _m_bIsNetChecked = false;
                    long serialize = ++_m_lStateSerialize;
                    var lassoUnit = new TameHorseGameLassoUnit(_m_mgrMain._m_mgrRoot._m_cacheUnits);
                    lassoUnit.loadUnit((_lasso) =>
                    {
                        if (serialize != _m_lStateSerialize)
                        {
                            _lasso.discard();
                            return;
                        }
                        _m_uHitHorse.setBeCatched();
                        _m_uLasso = (TameHorseGameLassoUnit)_lasso;
                        _m_uLasso.setLassoShow(false);
                        TameHorseGameHorseUnit tempHorseUnit = null;
                        for (int i = 0; i < _m_mgrMain._m_listSingleHorse.Count; ++i)
                        {
                            tempHorseUnit = _m_mgrMain._m_listSingleHorse[i];
                            tempHorseUnit.stopOffsetMove();
                            if (tempHorseUnit == _m_uHitHorse) { continue; }
                            tempHorseUnit.useRotationWhenMove();
                            // Horses at or left of the hit horse's x leave past the left edge, the
                            // others past the right edge, each ending one full width beyond it.
                            if (tempHorseUnit.pos.x <= _m_uHitHorse.pos.x)
                            {
                                tempHorseUnit.moveTo(new Vector3(_m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.xMin - tempHorseUnit.halfWidth * 2, 0, tempHorseUnit.pos.z)
                                    , null);
                            }
                            else
                            {
                                tempHorseUnit.moveTo(new Vector3(_m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.xMax + tempHorseUnit.halfWidth * 2, 0, tempHorseUnit.pos.z)
                                    , null);
                            }
                        }

                        //svr req
                        var tempArea = _m_mgrMain.getAreaByHorse(_m_uHitHorse);
                        // The request is sent only if the hit horse has an area recorded by
                        // addHorse.
                        if (tempArea != null)
                        {
                            _m_mgrMain._m_mgrRoot._m_compTameHorse.reqCatchHorse(_m_lLassoId, tempArea.areaId);
                        }
                    });
                }

                public void Exit()
                {
                    _m_lStateSerialize++;
                    ALMsgSys.UnregisterMsg((int)CLIMsg.SLI_CATCH_HORSE_RESULT, _onCatchHorseResult);
                    _m_mgrMain._m_bIsBusy = false;
                    if (_m_uLasso != null)
                    {
                        _m_uLasso.discard();
                    }
                    _m_uLasso = null;
                    _m_uHitHorse = null;
                    _m_bIsNetChecked = false;
                }

                public void Update(float _deltaTime)
                {
                    if (_m_uLasso != null)
                    {
                        _m_uLasso.update();
                        _m_uLasso.updateRopePoint(_m_mgrMain._m_mgrRoot._m_uPlayer.handPos, _m_uHitHorse.lassoHeadPos);
                    }
                }

                /// <summary>
                /// Waits for the delayed result: success passes the horse and the reward list to
                /// CatchSucceed, failure passes the horse to CatchFailed.
                /// </summary>
                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    if (_m_bIsNetChecked)
                    {
                        if (_m_bCatchResult)
                        {
                            _param = new object[2] { _m_uHitHorse, _m_listCatchReward };
                            return SingleGameState.CatchSucceed;
                        }
                        else
                        {
                            _param = new object[1] { _m_uHitHorse };
                            return SingleGameState.CatchFailed;
                        }
                    }
                    return SingleGameState.LassoHit;
                }

                /// <summary>
                /// Applies the server result after a random delay of 2 or 3, since the integer
                /// Range excludes its upper bound. A serial change in the meantime drops it.
                /// Parameter 0 is the success flag and parameter 1 the reward list.
                /// </summary>
                private void _onCatchHorseResult(object[] _params)
                {
                    long serialize = _m_lStateSerialize;
                    MGTask.doInUpdate(() =>
                    {
                        if (serialize != _m_lStateSerialize) { return; }
                        _m_bIsNetChecked = true;
                        _m_bCatchResult = (bool)_params[0];
                        _m_listCatchReward = (List<CommonItemData>)_params[1];
                    }, UnityEngine.Random.Range(2, 4));
                }
            }

            /// <summary>
            /// Brief pass-through after a miss: busy is set on Enter, cleared on the first Update,
            /// and Check returns to MoveAndCatch straight away.
            /// </summary>
            class StateLassoMiss : IState
            {
                private TameHorseGameSingleMgr _m_mgrMain;

                public StateLassoMiss(TameHorseGameSingleMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                }

                public int ID => SingleGameState.LassoMiss;

                public void Enter(params object[] _params)
                {
                    _m_mgrMain._m_bIsBusy = true;
                }

                public void Exit()
                {

                }

                public void Update(float _deltaTime)
                {
                    _m_mgrMain._m_bIsBusy = false;
                }

                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    return SingleGameState.MoveAndCatch;
                }
            }

            /// <summary>
            /// Slows the scene to a stop after a successful catch, then shows the item-gain popup.
            /// When the popup finishes, Check returns to Init, which respawns the horses.
            /// </summary>
            class StateCatchSucceed : IState
            {
                private TameHorseGameSingleMgr _m_mgrMain;

                private TameHorseGameHorseUnit _m_uHitHorse;
                private TameHorseGameLassoUnit _m_uLasso;
                /// <summary>
                /// Rate per second at which the shared speed factor falls from 1 to 0. For example,
                /// 0.5 takes about 2 seconds to stop.
                /// </summary>
                private float _m_fSpeedDownRate;
                private float _m_fAnimSpeed;
                private long _m_lStateSerialize;

                private List<CommonItemData> _m_listCatchReward;
                private bool _m_bIsShowEnd;
                public StateCatchSucceed(TameHorseGameSingleMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                }

                public int ID => SingleGameState.CatchSucceed;

                public void Enter(params object[] _params)
                {
                    _m_mgrMain._m_bIsBusy = true;
                    this._m_uHitHorse = (TameHorseGameHorseUnit)_params[0];
                    this._m_listCatchReward = (List<CommonItemData>)_params[1];
                    _m_fSpeedDownRate = HotfixRefdataCoreMgr.instance.tameHorseGameCore.catch_success_speed_down_rate;
                    _m_fAnimSpeed = 1f;
                    _m_bIsShowEnd = false;
                    long serialize = ++_m_lStateSerialize;
                    var lassoUnit = new TameHorseGameLassoUnit(_m_mgrMain._m_mgrRoot._m_cacheUnits);
                    lassoUnit.loadUnit((_lasso) =>
                    {
                        if (serialize != _m_lStateSerialize)
                        {
                            _lasso.discard();
                            return;
                        }
                        _m_uLasso = (TameHorseGameLassoUnit)_lasso;
                        _m_uLasso.setLassoShow(false);
                    });
                }

                /// <summary>
                /// Restores the animator speeds and the map scroll rate to 1 whenever the state is
                /// left, including partway through the slowdown.
                /// </summary>
                public void Exit()
                {
                    _m_lStateSerialize++;
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setAnimatorPlaySpeed(1f);
                    _m_mgrMain._m_mgrRoot.setMapSpeedRate(1f);
                    _m_uHitHorse.setAnimatorPlaySpeed(1f);
                    _m_mgrMain._m_bIsBusy = false;
                    _m_bIsShowEnd = false;
                    if (_m_uLasso != null)
                    {
                        _m_uLasso.discard();
                    }
                    _m_uLasso = null;
                    _m_uHitHorse = null;
                    _m_listCatchReward = null;
                }

                public void Update(float _deltaTime)
                {
                    if (_m_uLasso != null)
                    {
                        _m_uLasso.update();
                        _m_uLasso.updateRopePoint(_m_mgrMain._m_mgrRoot._m_uPlayer.handPos, _m_uHitHorse.lassoHeadPos);
                    }
                    // After the factor has reached 0, Update only redraws the rope.
                    if (this._m_fAnimSpeed == 0) { return; }

                    // One factor drives the player's animator, the map scroll and the horse's
                    // animator, so all three slow down together.
                    _m_fAnimSpeed -= this._m_fSpeedDownRate * Time.deltaTime;
                    _m_fAnimSpeed = Mathf.Clamp01(_m_fAnimSpeed);
                    _m_mgrMain._m_mgrRoot._m_uPlayer.setAnimatorPlaySpeed(_m_fAnimSpeed);
                    _m_mgrMain._m_mgrRoot.setMapSpeedRate(_m_fAnimSpeed);
                    _m_uHitHorse.setAnimatorPlaySpeed(_m_fAnimSpeed);
                    // At zero, both units switch to their stop state with normal animator speed,
                    // and the reward popup is queued after a 0.5 delay. The popup's callback ends
                    // the state.
                    if (_m_fAnimSpeed == 0)
                    {
                        _m_mgrMain._m_mgrRoot._m_uPlayer.setStop();
                        _m_uHitHorse.setStop();
                        _m_mgrMain._m_mgrRoot._m_uPlayer.setAnimatorPlaySpeed(1f);
                        _m_uHitHorse.setAnimatorPlaySpeed(1f);
                        var serialize = _m_lStateSerialize;
                        MGTask.doInUpdate(() =>
                        {
                            if (serialize != _m_lStateSerialize) { return; }
                            NPGUIQueueMgr.instance.AddNode(
                                new GQueueAddNodeGetItemNode(_m_listCatchReward, () =>
                                {
                                    _m_bIsShowEnd = true;
                                }, TextTranslate.instance.getLanguage("#1_activity_tame_get", TextTranslate.instance.getLanguage(_m_uHitHorse.baseRef.name))));
                        }, 0.5f);
                    }
                }

                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    if (_m_bIsShowEnd) { return SingleGameState.Init; }
                    return SingleGameState.CatchSucceed;
                }
            }

            /// <summary>
            /// The hit horse breaks free: it runs forward by one world-viewport height while an
            /// escape tip names it. When that move ends, Check returns to Init.
            /// </summary>
            class StateCatchFailed : IState
            {
                private TameHorseGameSingleMgr _m_mgrMain;

                private TameHorseGameHorseUnit _m_uHitHorse;
                private bool _m_bIsMoveEnd;
                public StateCatchFailed(TameHorseGameSingleMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                }

                public int ID => SingleGameState.CatchFailed;

                public void Enter(params object[] _prams)
                {
                    _m_mgrMain._m_bIsBusy = true;
                    this._m_uHitHorse = (TameHorseGameHorseUnit)_prams[0];
                    this._m_bIsMoveEnd = false;
                    this._m_uHitHorse.setRunning();
                    this._m_uHitHorse.moveTo(new Vector3(this._m_uHitHorse.pos.x, 0f, this._m_uHitHorse.pos.z + _m_mgrMain._m_mgrRoot._m_rectWorldViewport.height), _MoveEnd);
                    _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(
                        TextTranslate.instance.getLanguage("#1_tame_horse_escape", TextTranslate.instance.getLanguage(_m_uHitHorse.baseRef.name)));
                }
                public void Exit()
                {
                    _m_mgrMain._m_bIsBusy = false;
                    this._m_uHitHorse = null;
                }
                public void Update(float _deltaTime)
                {
                }
                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    if (_m_bIsMoveEnd) { return SingleGameState.Init; }
                    return SingleGameState.CatchFailed;
                }
                private void _MoveEnd()
                {
                    this._m_bIsMoveEnd = true;
                }
            }

            /// <summary>
            /// Sends every single-mode horse off the nearer side edge, then discards them on Exit
            /// and goes to None. With no horses it is done at once.
            /// </summary>
            class StateHorseLeave : IState
            {
                private TameHorseGameSingleMgr _m_mgrMain;
                private bool _m_bIsLeaveDone;

                public StateHorseLeave(TameHorseGameSingleMgr _mgr)
                {
                    _m_mgrMain = _mgr;
                    _m_bIsLeaveDone = false;
                }

                public int ID => SingleGameState.HorseLeave;

                public void Enter(params object[] _prams)
                {
                    _m_mgrMain._m_bIsBusy = true;
                    _m_bIsLeaveDone = false;
                    if (_m_mgrMain._m_listSingleHorse.Count == 0)
                    {
                        _m_bIsLeaveDone = true; return;
                    }
                    ALStepCounter stepCounter = new ALStepCounter();
                    stepCounter.chgTotalStepCount(_m_mgrMain._m_listSingleHorse.Count);
                    stepCounter.regAllDoneDelegate(_setLeaveDone);
                    TameHorseGameHorseUnit tempHorseUnit = null;
                    for (int i = 0; i < _m_mgrMain._m_listSingleHorse.Count; ++i)
                    {
                        tempHorseUnit = _m_mgrMain._m_listSingleHorse[i];
                        tempHorseUnit.useRotationWhenMove();
                        tempHorseUnit.stopOffsetMove();
                        // Horses at x ≤ 0 leave past the left edge, the others past the right.
                        if (tempHorseUnit.pos.x <= 0)
                        {
                            tempHorseUnit.moveTo(new Vector3(_m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.xMin - tempHorseUnit.halfWidth * 2, 0, tempHorseUnit.pos.z)
                                , stepCounter.addDoneStepCount);
                        }
                        else
                        {
                            tempHorseUnit.moveTo(new Vector3(_m_mgrMain._m_mgrRoot._m_rectUnitRootViewport.xMax + tempHorseUnit.halfWidth * 2, 0, tempHorseUnit.pos.z)
                                , stepCounter.addDoneStepCount);
                        }
                    }
                }

                public void Exit()
                {
                    _m_mgrMain._m_bIsBusy = false;
                    _m_mgrMain.discardAllHorse();
                }

                public void Update(float _deltaTime)
                {

                }

                public int Check(float _deltaTime, out object[] _param)
                {
                    _param = null;
                    if (_m_bIsLeaveDone) return SingleGameState.None;
                    return SingleGameState.HorseLeave;
                }

                private void _setLeaveDone()
                {
                    _m_bIsLeaveDone = true;
                }
            }

            /// <summary>
            /// Catch areas registered by addTameHorseArea; they are kept across games and cleared
            /// only by discard.
            /// </summary>
            private List<TameHorseGameHorseArea> _m_listHorseArea;

            private List<TameHorseGameHorseUnit> _m_listSingleHorse;
            private TameHorseGameMgr _m_mgrRoot;
            /// <summary>
            /// The machine starts in None; states are looked up by the ids in SingleGameState.
            /// </summary>
            private StateMachine _m_stateMachine;
            private bool _m_bIsBusy;

            public bool isBusy => _m_bIsBusy;

            private ActivityTameHorseComponent _m_compData => _m_mgrRoot._m_compTameHorse;

            public TameHorseGameSingleMgr(TameHorseGameMgr _mgr)
            {
                _m_mgrRoot = _mgr;
                _m_listHorseArea = new List<TameHorseGameHorseArea>();
                _m_listSingleHorse = new List<TameHorseGameHorseUnit>();
                _m_horse2Area = new Dictionary<TameHorseGameHorseUnit, TameHorseGameHorseArea>();
                _m_stateMachine = new StateMachine(
                    new IState[] {
                    new StateNone(),
                    new StateInit(this),
                    new StateMoveAndCatch(this),
                    new StateLassoFly(this),
                    new StateLassoHit(this),
                    new StateLassoMiss(this),
                    new StateCatchSucceed(this),
                    new StateCatchFailed(this),
                    new StateHorseLeave(this) },
                    SingleGameState.None
                    );
                _m_bIsBusy = false;
            }

            public void addTameHorseArea(RecursiveGameObject _horseArea, long _areaId)
            {
                _m_listHorseArea.Add(new TameHorseGameHorseArea(_horseArea, _areaId));
            }

            public void discard()
            {
                _m_listHorseArea.Clear();
                discardAllHorse();
            }

            /// <summary>
            /// The flag reaches StateInit's Enter as its first parameter.
            /// </summary>
            public void startGame(bool _isNeedQuickInit)
            {
                _m_stateMachine.ChangeState(SingleGameState.Init, _isNeedQuickInit);
            }

            public void switchGame()
            {
                _m_stateMachine.ChangeState(SingleGameState.HorseLeave);
            }

            public void resetGame()
            {
                discardAllHorse();
                _m_stateMachine.ChangeState(SingleGameState.None);
            }

            /// <summary>
            /// The state machine runs first, then every horse unit updates.
            /// </summary>
            public void update()
            {
                _m_stateMachine.Update(Time.deltaTime);
                for (int i = 0; i < _m_listSingleHorse.Count; ++i)
                {
                    _m_listSingleHorse[i].update();
                }
            }

            /// <summary>
            /// Accepted only in MoveAndCatch. The player's current lasso direction and forward
            /// vector are captured here and passed into LassoFly.
            /// </summary>
            public void throwLasso(long _lassoId)
            {
                if (_m_stateMachine.CurrentStateId == SingleGameState.MoveAndCatch)
                {
                    _m_stateMachine.ChangeState(SingleGameState.LassoFly, _lassoId, this._m_mgrRoot._m_uPlayer.lassoDir, this._m_mgrRoot._m_uPlayer.lassoForward);
                }
            }

            /// <summary>
            /// Linear search; gives the first area with a matching id, or null.
            /// </summary>
            public TameHorseGameHorseArea getHorseAreaById(long _areaId)
            {
                if (_m_listHorseArea == null) { return null; }
                for (int i = 0; i < _m_listHorseArea.Count; ++i)
                {
                    if (_m_listHorseArea[i].areaId == _areaId) { return _m_listHorseArea[i]; }
                }
                return null;
            }

            /// <summary>
            /// Area each single-mode horse was spawned into; LassoHit reads it to send the area id.
            /// It is cleared together with the horses.
            /// </summary>
            private Dictionary<TameHorseGameHorseUnit, TameHorseGameHorseArea> _m_horse2Area;
            public TameHorseGameHorseArea getAreaByHorse(TameHorseGameHorseUnit _horseUnit)
            {
                if (_m_horse2Area.ContainsKey(_horseUnit))
                {
                    return _m_horse2Area[_horseUnit];
                }
                return null;
            }

            public TameHorseHorseRefObj getHorseRefByGo(UnityEngine.GameObject _go)
            {
                TameHorseGameHorseUnit unit = null;
                for (int i = 0; i < _m_listSingleHorse.Count; ++i)
                {
                    unit = _m_listSingleHorse[i];
                    if (unit.checkGOIsMe(_go))
                    {
                        return unit.baseRef;
                    }
                }
                return null;

            }

            /// <summary>
            /// The unit is registered in the list and area map right away, before loading finishes;
            /// the completion callback fires later with the loaded unit.
            /// </summary>
            public TameHorseGameHorseUnit addHorse(TameHorseHorseRefObj _horseRef, TameHorseGameHorseArea _area, Action<TameHorseGameLoadableBaseUnit> _complete)
            {
                var horseUnit = new TameHorseGameHorseUnit(_m_mgrRoot._m_cacheUnits, _horseRef);
                horseUnit.loadUnit(_complete);
                _m_listSingleHorse.Add(horseUnit);
                _m_horse2Area[horseUnit] = _area;
                return horseUnit;
            }

            /// <summary>
            /// Discards every horse unit and clears both the horse list and the horse-to-area map,
            /// so no stale keys remain.
            /// </summary>
            public void discardAllHorse()
            {
                for (int i = 0; i < _m_listSingleHorse.Count; ++i)
                {
                    _m_listSingleHorse[i].discard();
                }
                _m_listSingleHorse.Clear();
                _m_horse2Area.Clear();
            }
        }
        #endregion
    }
}
