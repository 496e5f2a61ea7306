/*
 * Runs one session of an archery mini-game. A lazily created singleton holds the scene transforms,
 * the player, the enemy and arrow units, and a finite state machine. The machine's states react to
 * input events and to messages as the player aims, shoots and sees the result. startGame moves the
 * machine to Init, raises a session serial and starts three drivers. The first is a
 * self-requeueing MyUpdateTask that scrolls the unit root, loops three map segments and calls
 * update. The second is a timer that asks for new enemies, and the third is a frame task that
 * ticks the freeze and cooldown countdowns. Two serial counters let resetGame and pauseGame stop
 * that task and drop enemy loads that finish after a reset. Of the two skills handled, one picks
 * enemies to auto-target and the other freezes enemies and the map for a configured time; both are
 * followed by a shared cooldown.
 */
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Per-frame work is split in two: update, called from MyUpdateTask.deal, and _update, called
    /// from the frame task. Units and countdowns advance only while both tasks are running.
    /// </summary>
    public class ArcheryGameMgr : _IArcheryMgr
    {
        // ============================== 核心流程 ==============================
        #region core logic
        private static ArcheryGameMgr _m_instance = null;
       
        // archery root
        private UnityEngine.Transform _m_transUnitRoot = null;
        /// <summary>
        /// Set by initMap and exposed through transMapRoot; nothing here moves it.
        /// </summary>
        private UnityEngine.Transform _m_transMapRoot = null;
        /// <summary>
        /// The three loop segments leapfrog each other by three map lengths in _checkAndLoopMap,
        /// which fits three segments laid end to end one map length apart.
        /// </summary>
        private UnityEngine.Transform _m_transLoopMap1 = null; // 循环地图1
        private UnityEngine.Transform _m_transLoopMap2 = null; // 循环地图2
        private UnityEngine.Transform _m_transLoopMap3 = null; // 循环地图3
        /// <summary>
        /// Slots an enemy can occupy, unique by posId because addEnemyUnitPos ignores repeats.
        /// Cleared by clearSceneInited but kept across resetGame.
        /// </summary>
        private System.Collections.Generic.List<ArcheryEnemyPos> _m_ListEnemyUnitPos = null; // 敌人位置1
        /// <summary>
        /// Only enemies whose model has finished loading. After each add the list is re-sorted
        /// ascending by remainLifeTimeMs, so skill selection walks it in that order.
        /// </summary>
        private System.Collections.Generic.List<ArcheryGameUnitEnemy> _m_listEnemyUnit = null; // 敌人单位列表
        private ArcheryGameUnitPlayer _m_player = null; // 玩家单位
        private System.Collections.Generic.List<ArcheryGameUnitArrow> _m_listArrow = null; // 箭单位列表

        /// <summary>
        /// The subset of live enemies picked as targets for the UNFALLING_SHOOTING skill, capped at
        /// that skill's skill_args[0]. lockEnemyUnitList exposes this same list.
        /// </summary>
        private System.Collections.Generic.List<ArcheryGameUnitEnemy> _m_skillSelectEnemyList = null; // 技能选择的敌人列表
        
        /// <summary>
        /// Non-negative base speed; the sign of the stage's khan_speed goes into _m_vMoveDir
        /// instead. Set to 0 during a freeze and restored when the freeze countdown ends.
        /// </summary>
        private float _m_mapMoveSpeed = 0f; // 地图移动速度
        /// <summary>
        /// Length of one map segment from the global archery config; used both for the loop
        /// threshold and for the three-length jump.
        /// </summary>
        private float _m_mapLength = 0f; // 地图长度
        /// <summary>
        /// Guards setInitDone so queued init callbacks fire only once until discard resets it.
        /// </summary>
        private bool _m_bIsInited = false; // 是否初始化完成
        /// <summary>
        /// Multicast delegate holding callbacks registered before init finished; cleared after
        /// firing.
        /// </summary>
        private System.Action _m_dOnInitDone = null; // 初始化完成回调
        /// <summary>
        /// Created by setGameUnitRoot and shared with every enemy and arrow created afterwards;
        /// discard uses it directly.
        /// </summary>
        private ArcheryGameUnitCacheMgr _m_cacheUnits = null;

        // 状态机相关
        private RedBlueGames.LiteFSM.Hotfix.StateMachine _m_stateMachine = null;
        /// <summary>
        /// True only while the Init state is active (StateInit.Enter sets it, Exit clears it).
        /// startGame refuses to run while it is set.
        /// </summary>
        private bool _m_bIsBusy = false;

        // my serialize
        private long _m_lMySerialize = 0;

        // add target serialize
        private long _m_addTargetSerialize = 0;

        /// <summary>
        /// Multiplier on top of _m_mapMoveSpeed in MyUpdateTask.deal. Only the constructor resets
        /// it to 1, so a rate set by setMapSpeedRate survives resetGame.
        /// </summary>
        private float _m_mapMoveRate = 1f;
        
        // timmer Task
        private NPMonoTaskTimerAction _m_ftTimerTask = null;

        // move data
        private UnityEngine.Vector3 _m_vMoveDir = UnityEngine.Vector3.forward;
        /// <summary>
        /// Sum of every scroll step since the last resetMoveOffset. _checkAndLoopMap compares
        /// segment z against it, and the interface exposes it as cameraOffset.
        /// </summary>
        private UnityEngine.Vector3 _m_vMoveOffset = UnityEngine.Vector3.zero;

        /// <summary>
        /// 当前激活的技能
        /// </summary>
        private ArcherySkillRefObj _m_activateSkillRef = null;

        /// <summary>
        /// Frame task that drives _update, the freeze and cooldown countdowns. Created by
        /// _initUpdateTask and removed by _discardUpdateTask.
        /// </summary>
        private NPMonoTaskFrameCall _m_ftFrameTask = null;

        /// <summary>
        /// 当前箭术游戏的实例管理器
        /// </summary>
        public static ArcheryGameMgr instance
        {
            get
            {
                // First access builds the manager, and with it the state machine and every state
                // object.
                if (_m_instance == null) {
                    _m_instance = new ArcheryGameMgr();
                }

                return _m_instance;
            }
        }

        /// <summary>
        /// 地图父节点
        /// </summary>
        public UnityEngine.Transform transMapRoot {
            get {
                return _m_transMapRoot;
            }
        }

        /// <summary>
        /// 游戏状态 状态机中的状态id
        /// </summary>
        public int gameState {
            get {
                // The state machine is built in the constructor, so this guard only matters if
                // that field is ever cleared. Otherwise the id is one of the _EGameState values
                // the states report.
                if (_m_stateMachine == null) {
                    return (int)_EGameState.None;
                }
                return _m_stateMachine.CurrentStateId;
            }
        }

        /// <summary>
        /// 激活技能ID
        /// </summary>
        public long activateSkillId {
            get {
                // 0 stands for no active skill; isCanActivateSkill resolves the skill ref again
                // from this id.
                if (_m_activateSkillRef == null) {
                    return 0;
                }
                return _m_activateSkillRef.id;
            }
        }

        /// <summary>
        /// Explicit interface member, reachable only through _IArcheryMgr; it returns the
        /// accumulated scroll offset.
        /// </summary>
        UnityEngine.Vector3 _IArcheryMgr.cameraOffset {
            get
            {
                return _m_vMoveOffset;
            }
        }

        public RedBlueGames.LiteFSM.Hotfix.StateMachine stateMachine {
            get {
                return _m_stateMachine;
            }
        }

        /// <summary>
        /// Returns the live list itself, so callers see later selections and removals as they
        /// happen.
        /// </summary>
        public System.Collections.Generic.List<ArcheryGameUnitEnemy> lockEnemyUnitList {
            get {
                return _m_skillSelectEnemyList;
            }
        }

        /// <summary>
        /// 是否有激活的技能
        /// </summary>
        public bool hasActivateSkill {
            get {
                return _m_activateSkillRef != null;
            }
        }


        /// <summary>
        /// 当前的技能
        /// </summary>
        public ArcherySkillRefObj curActivateSkill{
            get{
                return _m_activateSkillRef;
            }
        }

        #endregion

        // ============================== 数据层 ==============================
        #region data

        private ActivityArcheryComponent _m_compArchery {
            // Re-read from ModelUtil on every access instead of being cached at construction.
            get {
                return ModelUtil.archeryComponent;
            }
        }

        /// <summary>
        /// Starts in None with empty lists. Scene objects and the unit cache come later, from
        /// setGameUnitRoot, initMap, initPlayerUnit, addEnemyUnitPos and initHitCamera.
        /// </summary>
        public ArcheryGameMgr()
        {
            _m_bIsInited = false;
            _m_dOnInitDone = null;

            // States are listed in the order of their _EGameState ids (see trailing numbers).
            // Transitions below always refer to these ids, never to the objects.
            _m_stateMachine = new RedBlueGames.LiteFSM.Hotfix.StateMachine(new RedBlueGames.LiteFSM.Hotfix.IState[]{
                new StateNone(), // 0
                new StateInit(this), // 1
                new StateReady(this), // 2
                new StateSkillTakeAim(this), // 3
                new StateTakeAim(this), // 4
                new StateArrowFly(this), // 5
                new StateArrowHit(this), // 6
                new StateQuit(this), // 7
                new StateSkillArrowFly(this), // 8
               } , (int)_EGameState.None);
            _m_bIsBusy = false;

            _m_mapMoveRate = 1f;

            // Both serials start at 0. Only changes matter, because tasks and pending loads
            // compare a captured value against the current one.
            _m_lMySerialize = 0;
            _m_addTargetSerialize = 0;
            // Lists are created once here; later resets clear them instead of replacing them, so
            // references handed out stay valid.
            _m_ListEnemyUnitPos = new System.Collections.Generic.List<ArcheryEnemyPos>();
            _m_listEnemyUnit = new System.Collections.Generic.List<ArcheryGameUnitEnemy>();
            _m_listArrow = new System.Collections.Generic.List<ArcheryGameUnitArrow>();
            _m_skillSelectEnemyList = new System.Collections.Generic.List<ArcheryGameUnitEnemy>();
            _m_activateSkillRef = null;
        }

        public void initStageSetting(ArcheryStageInstanceRefObj _enterStageInstance)
        {
            // A null stage leaves the previous speed, length and direction in place.
            if (_enterStageInstance == null) {
                return;
            }

            // Speed takes the magnitude and direction the sign. For example khan_speed -3 gives
            // speed 3 moving back, 5 gives 5 moving forward, and 0 gives speed 0 with direction
            // back, since only values above 0 pick forward.
            _m_mapMoveSpeed = UnityEngine.Mathf.Abs(_enterStageInstance.khan_speed);
            _m_mapLength = HotfixRefdataCoreMgr.instance.archeryGameCore.map_length;
            _m_vMoveDir = _enterStageInstance.khan_speed >0 ? UnityEngine.Vector3.forward : UnityEngine.Vector3.back;
        }

        private ArcheryEnemyPos _getArcheryEnemyPos(long _positionId)
        {
            ArcheryEnemyPos posObj = null;

            // Linear search that skips null slots. It returns null for an unregistered id, and
            // onAddTarget then drops the target.
            for (int i = 0; i < _m_ListEnemyUnitPos.Count; i++) {
                posObj = _m_ListEnemyUnitPos[i];
                if (posObj == null) continue;

                if (posObj.posId == _positionId) {
                    return posObj;
                }
            }

            return null;
        }

        #endregion

        #region Hit Camera

        /// <summary>
        /// hit camera
        /// </summary>
        private UnityEngine.Camera _m_hitCamera = null;
        /// <summary>
        /// Parent transform of the hit camera; setHit moves and enables it and reads it without a
        /// null check, so initHitCamera must run first.
        /// </summary>
        private UnityEngine.Transform _m_transHitCamera = null;
        private UnityEngine.RenderTexture _m_renderTexture = null;

        /// <summary>
        /// Latest hit snapshot. setHit destroys the previous texture before replacing it, so any
        /// holder of an older reference ends up with a destroyed texture.
        /// </summary>
        public UnityEngine.Texture2D _m_arrowHitTex = null;

        public UnityEngine.Texture2D arrowHitTex {
            get {
                return _m_arrowHitTex;
            }
        }

        public void initHitCamera(RecursiveGameObject _recursiveObj) {
            // Snapshot size in pixels; the render texture and the camera's pixelRect both use it,
            // so the read-back in _getTexture2d covers the whole image.
            int _rtWidth = 280;
            int _rtHeight = 280;

            this._m_transHitCamera = _recursiveObj.transform;
            // The camera is taken from the child named Camera. If that child has no Camera
            // component, the texture is still created below but never assigned or rendered into.
            this._m_hitCamera = _recursiveObj["Camera"].gameObject.GetComponent<UnityEngine.Camera>();
            // 32 is the depth-buffer bit count. Point filtering with no anisotropy keeps the small
            // snapshot's pixels sharp when scaled up.
            this._m_renderTexture = new UnityEngine.RenderTexture(_rtWidth, _rtHeight, 32);
            this._m_renderTexture.anisoLevel = 0;
            this._m_renderTexture.filterMode = UnityEngine.FilterMode.Point;

            if (this._m_hitCamera != null) {
                this._m_hitCamera.targetTexture = this._m_renderTexture;
                this._m_hitCamera.pixelRect = new UnityEngine.Rect(0f, 0f, _rtWidth, _rtHeight);
            }
        }

        public void setHit(float _hitCameraFov , UnityEngine.Vector3 _hitPoint) {
            // Placing the camera at the hit point and enabling it before Render lets the snapshot
            // frame the impact.
            _m_transHitCamera.position = _hitPoint;
            ALPackage.ALUGUICommon.setGameObjEnable(_m_transHitCamera.gameObject, true);

            if (_m_hitCamera != null) {
                _m_hitCamera.fieldOfView = _hitCameraFov;
                // Render draws into _m_renderTexture immediately, so the read-back below sees this
                // hit rather than a stale frame.
                _m_hitCamera.Render();
                // A new Texture2D is created on every hit. The previous one is destroyed before
                // it is replaced.
                if (_m_arrowHitTex != null) {
                    UnityEngine.Object.Destroy(_m_arrowHitTex);
                }
                _m_arrowHitTex = _getTexture2d(_m_renderTexture);
            }
        }

        /// <summary>
        /// RenderTexture 2 Texture2D
        /// </summary>
        private UnityEngine.Texture2D _getTexture2d(UnityEngine.RenderTexture _renderT)
        {
            // Returns null for a missing render texture.
            if (_renderT == null) {
                return null;
            }
            UnityEngine.Texture2D t2d;
            int width = _renderT.width;
            int height = _renderT.height;
            // ARGB32 without mipmaps, sized from the render texture, so ReadPixels below copies it
            // one to one.
            t2d = new UnityEngine.Texture2D(width, height, UnityEngine.TextureFormat.ARGB32, false);
            // ReadPixels reads from RenderTexture.active, so it has to point at the source first.
            // It is left pointing there after this method returns.
            UnityEngine.RenderTexture.active = _renderT;
            t2d.ReadPixels(new UnityEngine.Rect(0, 0, width, height), 0, 0);
            // Apply uploads the pixels read on the CPU so the texture can be drawn by UI.
            t2d.Apply();

            return t2d;
        }
        #endregion

        #region core logic
        
        public void setInitDone()
        {
            // One-shot until discard clears the flag; repeated calls do nothing.
            if (_m_bIsInited) return;
            _m_bIsInited = true;
            if (_m_dOnInitDone != null) {
                _m_dOnInitDone();
            }
            // Cleared after firing, so each callback runs exactly once per init cycle.
            _m_dOnInitDone = null;
        }

        public void regInitDelegate(System.Action _delegate)
        {
            // Null is ignored. After init the delegate runs immediately instead of being queued.
            // Registering the same delegate twice before init queues it twice.
            if (_delegate == null) return;
            if (_m_bIsInited) {
                _delegate.Invoke();
                return;
            }
            if (_m_dOnInitDone == null) {
                _m_dOnInitDone = _delegate;
                return;
            }
            _m_dOnInitDone += _delegate;
        }

        public void discard()
        {
            // Resetting the flag lets later regInitDelegate calls queue again and lets setInitDone
            // fire once more.
            _m_bIsInited = false;
            _m_dOnInitDone = null;

            // Requires setGameUnitRoot to have run, since the cache is used directly.
            _m_cacheUnits.discard();

            // discard render texture
            if (this._m_renderTexture != null) {
                // Releases the GPU memory of the render texture. The object and the camera's
                // targetTexture reference stay in place.
                this._m_renderTexture.Release();
            }
        }

        public void setGameUnitRoot(UnityEngine.GameObject _unitRoot)
        {
            // Each call creates a fresh unit cache. Only enemies and arrows created afterwards
            // receive it.
            _m_transUnitRoot = _unitRoot.transform;
            _m_cacheUnits = new ArcheryGameUnitCacheMgr("archery_unit");
        }

        /// <summary>
        /// 初始化地图
        /// </summary>
        /// <param name="_mapRoot"></param>
        /// <param name="_map1"></param>
        /// <param name="_map2"></param>
        public void initMap(UnityEngine.Transform _mapRoot, RecursiveGameObject _map1 , RecursiveGameObject _map2 , RecursiveGameObject _map3)
        {
            // All three segments are read via .transform, so each RecursiveGameObject must be
            // non-null.
            _m_transMapRoot = _mapRoot;
            _m_transLoopMap1 = _map1.transform;
            _m_transLoopMap2 = _map2.transform;
            _m_transLoopMap3 = _map3.transform;
        }

        public void initPlayerUnit(RecursiveGameObject _player,string _actor)
        {
            // Replaces any previous player unit; the states and update use whichever is current.
            _m_player = new ArcheryGameUnitPlayer(_player,_actor);
        }

        /// <summary>
        /// 添加敌人单位待选择位置
        /// </summary>
        /// <param name="_go"></param>
        public void addEnemyUnitPos(RecursiveGameObject _go, int _posId)
        {
            // A null object is ignored and a repeated posId keeps the first slot. New slots start
            // disabled and are enabled by onAddTarget once an enemy finishes loading into them.
            if (_go == null) return;
            ArcheryEnemyPos _findU = _m_ListEnemyUnitPos.Find((ArcheryEnemyPos _item)=> {
                return _item.posId == _posId;
            });
            if (_findU != null) return;

            _findU = new ArcheryEnemyPos(_posId,_go);
            _findU.setDisable();
            _m_ListEnemyUnitPos.Add(_findU);
        }

        /// <summary>
        /// 新添加的敌人单位
        /// </summary>
        /// <param name="_targetInfo"></param> 
        public void onAddTarget(global::Hotfix.HotfixCommon.Common_TargetInfo _targetInfo,System.Action _onLoadDone)
        {
            // Resolves the target's enemy instance ref and then its enemy ref, logging and
            // dropping the target if either is missing. A positionId above 0 selects that exact
            // slot; otherwise a random empty slot is used. With no slot the target is dropped
            // silently.
            if (_targetInfo == null) return;

            ArcheryEnemyInstanceRefObj _enemyRefInstaceObj  = Hotfix.HotfixRefdataCoreMgr.instance.archeryEnemyInstanceCore.getRef(_targetInfo.getRefId());
            if (_enemyRefInstaceObj == null) {
                global::Debug.LogError("找不到ArcheryEnemyInstanceRefObj, refId:  " + _targetInfo.getRefId());
                return ;
            }

            ArcheryEnemyRefObj _enemyRefObj = Hotfix.HotfixRefdataCoreMgr.instance.archeryEnemyCore.getRef(_enemyRefInstaceObj.enemy_id);
            if (_enemyRefObj == null) {
                global::Debug.LogError("找不到ArcheryEnemyRefObj, refId:  " + _enemyRefInstaceObj.enemy_id);
                return;
            }

            ArcheryEnemyPos _canUsePos = null;
            if (_targetInfo.getPositionId() > 0) {
                _canUsePos = _getArcheryEnemyPos(_targetInfo.getPositionId());
            } else {
                _canUsePos = this.randomEmptyPos();
            }
            

            if (_canUsePos == null) return;

            // 创建敌人对象
            ArcheryGameUnitEnemy _enemyUnit = new ArcheryGameUnitEnemy(_targetInfo.getDbId(),_enemyRefObj.id, _m_cacheUnits);

            // 记录序列化
            long _curSerialize = _m_addTargetSerialize;
            // The add-target serial is captured before the asynchronous load. If discardAllEnemy
            // runs first (captured 4, reset makes it 5), the late unit is discarded here instead
            // of joining the new round.
            _enemyUnit.loadUnit(_enemyRefObj.enemy_actor_index, _canUsePos, (_loadGo) => {
                // Nothing is added when the load produced no GameObject; _onLoadDone is not called
                // in that case or when the serial changed.
                if (_enemyUnit == null || _enemyUnit.go == null) {
                    return;
                }
                if (_curSerialize != _m_addTargetSerialize) { // 序列化不同
                    _enemyUnit.discard();
                    return;
                }

                // The slot is enabled and the enemy starts walking only after it loaded. Adding,
                // re-sorting and then topping up skill targets in this order lets a new enemy be
                // picked at once if the skill still needs targets.
                _canUsePos.setEnable();
                _enemyUnit.setWalk();
                _m_listEnemyUnit.Add(_enemyUnit);
                // Ascending remainLifeTimeMs: values 3000, 800, 1500 become 800, 1500, 3000, so
                // the smallest value is first in line for skill selection.
                _m_listEnemyUnit.Sort((_a, _b) => {
                    return _a.remainLifeTimeMs.CompareTo(_b.remainLifeTimeMs);
                });
                _selectSkillEnemyList();
                
                // An enemy arriving mid-freeze is frozen for only what is left of the countdown,
                // so it thaws together with the others.
                if (isActivateSkillFreeze()) {
                    _enemyUnit.enterFrozen(_m_remainFrozenTimeMs);
                }

                if (_onLoadDone != null) {
                    _onLoadDone();
                }
            });
        }

        /// <summary>
        /// 移除和卸载一个敌人单位
        /// </summary>
        /// <param name="_enemyUnit"></param>
        public void onRemoveTarget(ArcheryGameUnitEnemy _enemyUnit)
        {
            // Removes the enemy from both the live and the selected lists before discarding it,
            // then re-selects so an active targeting skill can refill the freed target. Unlike
            // removeSelectEnemy, no change message is sent.
            if (_enemyUnit == null) return;
            _m_listEnemyUnit.Remove(_enemyUnit);
            _m_skillSelectEnemyList.Remove(_enemyUnit);

            _enemyUnit.discard();
            // Clears only the local parameter; callers keep their own reference.
            _enemyUnit = null;

            // 重新筛选出需要选择的敌人
            _selectSkillEnemyList();
        }

        /// <summary>
        /// 移除一个选择的敌人
        /// </summary>
        /// <param name="_enemyUnit"></param>
        public void removeSelectEnemy(ArcheryGameUnitEnemy _enemyUnit)
        {
            // Drops one target and refills if another enemy qualifies. It then broadcasts
            // ARCHERY_SKILL_SELECT_ENEMY_CHG so listeners can refresh, and the enemy stays in the
            // live list. When called from update for an enemy past its select-fix time, the refill
            // skips that enemy, so it is not picked again.
            if (_enemyUnit == null) return;
            _m_skillSelectEnemyList.Remove(_enemyUnit);
            
            // 重新筛选出需要选择的敌人
            _selectSkillEnemyList();
            ALPackage.ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_SKILL_SELECT_ENEMY_CHG);
        }

        /// <summary>
        /// 根据游戏体获取敌人单位
        /// </summary>
        /// <param name="_go"></param>
        public ArcheryGameUnitEnemy getEnemyUnitByGameObject(UnityEngine.GameObject _go)
        {
            // Matches the GameObject by reference and returns null when no loaded enemy owns it.
            return _m_listEnemyUnit.Find((_item) => {
                ArcheryGameUnitEnemy _itemU = _item as ArcheryGameUnitEnemy;
                return _itemU.go == _go;
            });
        }

        /// <summary>
        /// 根据数据库ID获取敌人单位
        /// </summary>
        /// <param name="_dbId"></param>
        /// <returns></returns>
        public ArcheryGameUnitEnemy getEnemyUnitByDbId(long _dbId)
        {
            // Returns the first loaded enemy with that database id, or null; enemies still loading
            // are not found.
            return _m_listEnemyUnit.Find((_item) => {
                return _item.dbId == _dbId;
            });
        }

        /// <summary>
        /// Creates an arrow bound to this manager, the unit cache and the skill id, then starts
        /// loading its model. Reward stages use the special arrow model and other stages the normal
        /// one.
        /// </summary>
        public void onAddArrow(long _useSkillId, System.Action<ArcheryGameUnitArrow> _onComplete = null)
        {
            ArcheryGameUnitArrow _newArrow = new ArcheryGameUnitArrow(this,_m_cacheUnits, _useSkillId);
            GActorIndex _actorIndex = null;
            if (_m_compArchery.isEnterRewardStage())
            {
                _actorIndex = HotfixRefdataCoreMgr.instance.archeryGameCore.special_arrow_actor_index;
            }
            else
            {
                _actorIndex = HotfixRefdataCoreMgr.instance.archeryGameCore.normal_arrow_actor_index;
            }

            _newArrow.loadUnit(_actorIndex,_onComplete);

            // The arrow is listed right after loadUnit is called, whether or not the load has
            // finished, and update ticks it from then on.
            _m_listArrow.Add(_newArrow);
        }

        public bool onRemoveArrow(ArcheryGameUnitArrow _arrow)
        {
            // Returns false only for null. Any other arrow is removed and discarded, even one that
            // was not in the list.
            if (_arrow == null) return false;

            _m_listArrow.Remove(_arrow);
            _arrow.discard();
            _arrow = null;
   
            return true;
        }

        /// <summary>
        /// 更新一帧
        /// </summary>
        public void update()
        {
            // update state machine
            _m_stateMachine.Update(UnityEngine.Time.deltaTime);

            // update enemy unit
            if (_m_listEnemyUnit != null) {
                // Runs after the state machine has ticked on this frame's deltaTime. While
                // UNFALLING_SHOOTING has targets, each updated enemy past its select-fix time is
                // passed to removeSelectEnemy, which also refills the targets and broadcasts a
                // change.
                for (int i = 0; i < _m_listEnemyUnit.Count; i++) {
                    _m_listEnemyUnit[i].update();

                    if (this._checkRemoveSelectEnemy()) {
                        if (_m_listEnemyUnit[i].reachSkillSelectFixTime()) {
                            // 从选择的敌人中剔除
                            this.removeSelectEnemy(_m_listEnemyUnit[i]);
                        }
                    }
                }
            }

            // update arrow
            if (_m_listArrow != null) {
                // Arrows update after enemies and before the player.
                for (int i = 0; i < _m_listArrow.Count; i++) {
                    _m_listArrow[i].update();
                }
            }

            // update player 
            if (_m_player != null) {
                _m_player.update();
            }
        }

        private bool _checkRemoveSelectEnemy()
        {
            // True only while UNFALLING_SHOOTING is active and at least one target is selected;
            // otherwise update skips the per-enemy select-fix check.
            if (_m_activateSkillRef == null) {
                return false;
            }

            if (_m_activateSkillRef.id != (long)ArcheryCommon.E_ArcherySkillLogicType.UNFALLING_SHOOTING) {
                return false;
            }

            if (_m_skillSelectEnemyList.Count == 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        public bool startGame()
        {
            // Refused while Init is running. Otherwise it enters Init, which applies stage speed,
            // and bumps the session serial so any older MyUpdateTask stops. It then restarts the
            // scroll task, the enemy-refresh timer and the countdown task, and finally drops any
            // active skill.
            if (_m_bIsBusy) return false;
            _m_stateMachine.ChangeState((int)_EGameState.Init);

            // create my_serialize
            this._m_lMySerialize++;

            // request task
            new MyUpdateTask(this).deal();
            this._initTimerTask();
            this._initUpdateTask();

            // Runs after the countdown task exists. Clearing an active skill's countdowns makes
            // the next frame take their end paths; with no active skill the countdowns are left as
            // they were.
            this.cancelActiviteCurSkill();

            return true;
        }

        public void activateSkill(long _skillId)
        {
            // An unknown id logs an error and leaves the current skill untouched.
            ArcherySkillRefObj _skillRef = HotfixRefdataCoreMgr.instance.archerySkillCore.getRef(_skillId);
            if (_skillRef == null) {
                global::Debug.LogError("Error~~找不到ArcherySkillRefObj, skillId:  " + _skillId);
                return ;
            }

            // Stored before the per-skill branches, so every id that resolves becomes the active
            // skill, including ids with no branch below.
            _m_activateSkillRef = _skillRef;

            // 技能的激活逻辑
            if (_skillId == (long)ArcheryCommon.E_ArcherySkillLogicType.UNFALLING_SHOOTING) { 
                // 不落空射击
                _m_skillSelectEnemyList.Clear();

                // 立即挑选出需要选的敌人
                _selectSkillEnemyList();
                _m_stateMachine.ChangeState((int)_EGameState.SkillTakeAim,new object[]{_skillId});
            } else if (_skillId == (long)ArcheryCommon.E_ArcherySkillLogicType.FORZEN_ALL) {
                // 冰冻技能
                if (_m_activateSkillRef.skill_args == null || _m_activateSkillRef.skill_args.Count == 0) {
                    global::Debug.LogError("冰冻技能数据配置错误~");
                    return;
                }

                this._m_forzenAudioId = PlayerAudioMgr.instance.playClip((long)HotfixCommonMsgUtil.CommonAudioId.Activity_Archery_Forzen);

                // skill_args[0] is used as milliseconds. For example 5000 sets the end time to now
                // plus 5000, and _tickRemainFrozenTime ends the skill when it reaches 0.
                _setRemainFrozenTime(_m_activateSkillRef.skill_args[0]);
                // While this skill is active MyUpdateTask also skips scrolling. Speed is restored
                // from the stage's khan_speed when the countdown ends.
                _setMapMoveSpeed(0f);
                ArcheryGameUnitEnemy _enemyU = null;
                for (int i = 0; i < _m_listEnemyUnit.Count; i++) { 
                    _enemyU = _m_listEnemyUnit[i];
                    if (_enemyU == null) continue;
                    if (_enemyU.go == null) continue;
                    // Only loaded enemies freeze here; enemies that finish loading during the
                    // freeze are frozen by onAddTarget for the remaining time.
                    _enemyU.enterFrozen(_m_activateSkillRef.skill_args[0]);
                }

                // 向服务器发送协议 告诉服务器这个技能激活了
                this._m_compArchery.ReqActiveSkill_209_005();
            }

            // Sent on every successful activation path, but not after the two early returns above.
            ALPackage.ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_ACTIVATE_SKILL);
        }

        public void cancelActiviteCurSkill() {
            // With no active skill nothing happens, including the countdown resets below.
            if (_m_activateSkillRef == null) {
                return;
            }
            // Drops the active skill without starting cooldown or notifying the server; only the
            // freeze skill needs enemies thawed.
            if (_m_activateSkillRef.id == (long)ArcheryCommon.E_ArcherySkillLogicType.FORZEN_ALL) {
                ArcheryGameUnitEnemy _enemyU = null;
                for (int i = 0; i < _m_listEnemyUnit.Count; i++) {
                    _enemyU = _m_listEnemyUnit[i];
                    if (_enemyU == null) continue;
                    if (_enemyU.go == null) continue;
                    _enemyU.exitFrozen();
                }
            }

            _m_activateSkillRef = null;

            if (_m_skillSelectEnemyList != null) {
                _m_skillSelectEnemyList.Clear();
            }

            // Setting both countdowns to 0 restarts them at zero, so the next tick takes their end
            // paths. For the freeze this restores map speed from khan_speed and fires the done
            // callbacks, if the countdown task is still running.
            clearFrozenTime();
            clearSkillCDTime();
        }

        public void endActivateTeamSkill() {
            if (_m_activateSkillRef == null) {
                return;
            }
            // The normal end of a skill. Called when the freeze countdown reaches zero and from
            // StateSkillArrowFly.Enter once a skill shot is fired.
            if (_m_activateSkillRef.id == (long)ArcheryCommon.E_ArcherySkillLogicType.FORZEN_ALL) {
                ArcheryGameUnitEnemy _enemyU = null;
                for (int i = 0; i < _m_listEnemyUnit.Count; i++) {
                    _enemyU = _m_listEnemyUnit[i];
                    if (_enemyU == null) continue;
                    if (_enemyU.go == null) continue;
                    _enemyU.exitFrozen();
                }
            }
            else{
                // Non-freeze skills report activation to the server only here, when the skill is
                // used up.
                this._m_compArchery.ReqActiveSkill_209_005();
            }

            _m_activateSkillRef = null;

            if (_m_skillSelectEnemyList != null) {
                _m_skillSelectEnemyList.Clear();
            }

            // Starts the shared cooldown (team_skill_cd_ms), during which isCanActivateSkill
            // returns false.
            startSkillCDTime();

            // Uses the audio id stored by the last freeze activation.
            PlayerAudioMgr.instance.stopClip(this._m_forzenAudioId);

            ALPackage.ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_END_ACTIVATE_SKILL);
        }

        private void _selectSkillEnemyList()
        {
            // Does nothing unless UNFALLING_SHOOTING is active and configured; skill_args[0] is
            // the wanted number of targets.
            if (_m_activateSkillRef == null) return;

            if (_m_activateSkillRef.id != (long)ArcheryCommon.E_ArcherySkillLogicType.UNFALLING_SHOOTING)
            {
                return;
            }
            
            if (_m_activateSkillRef.skill_args == null || _m_activateSkillRef.skill_args.Count == 0) {
                return;
            }

            int _needSelectCount = _m_activateSkillRef.skill_args[0];

            // Already at or above the wanted count: nothing is added. Removals elsewhere are what
            // make room.
            if (_m_skillSelectEnemyList.Count >= _needSelectCount) {
                return ;
            }

            if (_m_listEnemyUnit.Count == 0) {
                return ;
            }

            ArcheryGameUnitEnemy _enemyU = null;
            // 选取出敌人
            for (int i = 0; i < _m_listEnemyUnit.Count; i++) {
                _enemyU = _m_listEnemyUnit[i];
                if (_enemyU == null) continue;
                if (_enemyU.go == null) continue;
                if (_m_skillSelectEnemyList.Contains(_enemyU)) continue;
                if (_enemyU.reachSkillSelectFixTime()) continue; // 已经快被射爆了 也不选他了~

                // The count check sits after the skip checks, so the loop stops as soon as the
                // wanted count is reached.
                if (_m_skillSelectEnemyList.Count >= _needSelectCount) {
                    break;
                }

                _m_skillSelectEnemyList.Add(_enemyU);
            }
        }

        /// <summary>
        /// 重置游戏
        /// </summary>
        public void resetGame()
        {
            // 序列化增加
            _m_lMySerialize++;
            // Bumping the session serial first stops MyUpdateTask. discardAllEnemy also bumps the
            // add-target serial, so loads still in flight are dropped when they finish.
            this.discardAllEnemy();
            if (_m_listArrow != null) {
                for (int i = 0; i < _m_listArrow.Count; i++) {
                    // Arrows are discarded and the list emptied; unlike enemies, no serial guards
                    // arrow loads.
                    _m_listArrow[i].discard();
                }
                _m_listArrow.Clear();
            }

            // Back to None. Both tasks stop before the skill is cancelled, so the countdown end
            // paths are not ticked until the next startGame.
            _m_stateMachine.ChangeState((int)_EGameState.None);

            // 丢弃任务
            this._discardTimmerTask();
            this._discardUpdateTask();

            cancelActiviteCurSkill();

            // 清除活动数据
            ModelUtil.archeryComponent.clearEnterStage();
        }

        /// <summary>
        /// 场景相关 不重置
        /// </summary>
        public void clearSceneInited()
        {
            // Drops references to scene objects and enemy slots without destroying them. It does
            // not touch units, the render texture's GPU memory or _m_arrowHitTex.
            _m_transUnitRoot = null;
            _m_transMapRoot = null;
            _m_transLoopMap1 = null; // 循环地图1
            _m_transLoopMap2 = null; // 循环地图2
            _m_transLoopMap3 = null; // 循环地图3
            _m_player = null; // 玩家单位
            if (_m_ListEnemyUnitPos != null) {
                _m_ListEnemyUnitPos.Clear();
            }

            _m_transHitCamera = null;
            _m_hitCamera = null;
            _m_renderTexture = null;
        }

        /// <summary>
        /// 暂停游戏 包括伪多线程
        /// </summary>
        public void pauseGame()
        {
            // 序列化增加
            this._m_lMySerialize++;
            // Stops MyUpdateTask through the serial and the enemy-refresh timer. The countdown
            // frame task keeps running, and countdowns are measured against
            // ALCommon.getNowTimeMill, so freeze and cooldown keep counting while paused.
            this._discardTimmerTask();
        }

        /// <summary>
        /// 卸载所有敌人
        /// </summary>
        public void discardAllEnemy()
        {
            // The serial bump comes before discarding, so any enemy whose load completes later is
            // discarded in its load callback. The selected-target list is left as it is.
            _m_addTargetSerialize++;
            if (_m_listEnemyUnit != null) {
                for (int i = 0; i < _m_listEnemyUnit.Count; i++) {
                    _m_listEnemyUnit[i].discard();
                }
                _m_listEnemyUnit.Clear();
            }
        }

        /// <summary>
        /// 设置地图速率(该效果持续性到游戏结束)
        /// </summary>
        /// <param name="_rate"></param>
        public void setMapSpeedRate(float _rate)
        {
            // Multiplies the base speed: rate 0.5 with speed 4 scrolls 2 units per second; 0 stops
            // scrolling while update keeps running.
            _m_mapMoveRate = _rate;
        }

        public void resetMoveOffset() {
            // Only the recorded offset is zeroed; the unit root and map segments stay where they
            // are, so later loop checks use the new zero.
            _m_vMoveOffset = UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// 是否能激活技能
        /// </summary>
        /// <returns></returns>
        public bool isCanActivateSkill(bool _pop = false)
        {
            // Checks in order for an already active skill, no owned skill (skillId 0), too few
            // arrows and a running cooldown. The first failure returns false, and when _pop is set
            // a tip is shown.
            if (_m_activateSkillRef != null) {
                if (_pop) {
                    ArcherySkillRefObj _actviteSkillRef = Hotfix.HotfixRefdataCoreMgr.instance.archerySkillCore.getRef(ArcheryGameMgr.instance.activateSkillId);
                    string _actvieiteSkillName = _actviteSkillRef != null ? WCGSingleton<TextTranslate>.instance.getLanguage(_actviteSkillRef.name) : "";
                    long _energyMax = ModelUtil.archeryComponent.skillEnergyValue;
                    long _energyLimit = Hotfix.HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.skill_energy_limit;
                    // Integer division gives how many more uses stored energy allows: energy 250
                    // with limit 100 gives 2 and the can-use tip, while energy 80 gives 0 and the
                    // no-next-skill tip.
                    long _willUseTimes = _energyMax / _energyLimit;
                    if (_willUseTimes <= 0) {
                        _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_noNextSkill_tip", _actvieiteSkillName));
                    } else {
                        _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_canUseNextSkill_tip", _actvieiteSkillName));
                    }
                }
                return false;
            }

            // 无技能
            if (_m_compArchery.skillId == 0) {
                if (_pop) {
                    _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_archery_noSkill_tip");
                }
                return false;
            }
            // 箭的数量不足
            if (!_m_compArchery.isArrowCountEnough(_pop)) {
                return false;
            }

            // 技能cd中
            if (_m_remainCDTimeMs > 0) {
                if (_pop) {
                    _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate(WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_skillUsed_tip"));
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only while UNFALLING_SHOOTING is the active skill.
        /// </summary>
        public bool isActivateSkillUnfaillingShoot()
        {
            if (_m_activateSkillRef == null) return false;

            return _m_activateSkillRef.id == (long)ArcheryCommon.E_ArcherySkillLogicType.UNFALLING_SHOOTING;
        }

        #endregion

        #region timer task logic 定时器
        /// <summary>
        /// Works with no task running and always leaves the field null, so it can be called
        /// repeatedly.
        /// </summary>
        private void _discardTimmerTask()
        {
            if (_m_ftTimerTask != null) {
                _m_ftTimerTask.discard();
            }
            _m_ftTimerTask = null;
        }

        /// <summary>
        /// 初始化定时器任务
        /// </summary>
        private void _initTimerTask()
        {
            // The previous timer is discarded first so only one refresh timer belongs to this
            // manager. The interval is read from the component once, when the timer is created.
            this._discardTimmerTask();

            _m_ftTimerTask = NPMonoTaskTimerAction.makeFrameTask(_tryRefreshStageNormalEnemy, _m_compArchery.getStageEnemyRefreshInterval());
        }

        /// <summary>
        /// Scratch list shared by randomEmptyPos and _checkHasEmptyPos to avoid allocating on each
        /// call. Both clear it first, so its contents are only valid until the next call.
        /// </summary>
        private System.Collections.Generic.List<ArcheryEnemyPos> tmpPosList = new System.Collections.Generic.List<ArcheryEnemyPos>();
        /// <summary>
        /// Gathers every slot whose checkEmpty is true and picks one with GetRandomItem;
        /// onAddTarget drops the target if the result is null.
        /// </summary>
        private ArcheryEnemyPos randomEmptyPos()
        {
            tmpPosList.Clear();
            foreach (ArcheryEnemyPos _item in _m_ListEnemyUnitPos)
            {
                if (_item.checkEmpty()) {
                    tmpPosList.Add(_item);
                }
            }
            return tmpPosList.GetRandomItem();
        }

        #endregion

        #region 需要冻结技能逻辑 

        /// <summary>
        /// 当前激活的技能是否是冰封技能
        /// </summary>
        /// <returns></returns>
        public bool isActivateSkillFreeze()
        {
            // Used to block scrolling and enemy refresh and to freeze enemies that arrive during
            // the skill.
            if (_m_activateSkillRef == null) return false;

            return _m_activateSkillRef.id == (long)ArcheryCommon.E_ArcherySkillLogicType.FORZEN_ALL;
        }

        /// <summary>
        /// Timer callback that only sends the request. It does so when no freeze is active, fewer
        /// than enemy_num_max enemies are loaded and at least one slot is empty.
        /// </summary>
        private void _tryRefreshStageNormalEnemy()
        {
            if (isActivateSkillFreeze()) return;
            if (this._checkReachEnemyNumMax()) {
                return ;
            }

            if (!_checkHasEmptyPos()) {
                return;
            }

            this._m_compArchery.ReqCreateTarget_209_002();
        }
        #endregion

        #region 地图移动相关

        /// <summary>
        /// Changes the base speed only; direction and rate multiplier stay as they are.
        /// </summary>
        private void _setMapMoveSpeed(float _speed)
        {
            _m_mapMoveSpeed = _speed;
        }
        #endregion

        /// <summary>
        /// 检查是否有空的敌人位置
        /// </summary>
        /// <returns></returns>
        private bool _checkHasEmptyPos() {
            // Same scan as randomEmptyPos; it only reports whether any slot is empty.
            tmpPosList.Clear();
            foreach (ArcheryEnemyPos _item in _m_ListEnemyUnitPos)
            {
                if (_item.checkEmpty()) {
                    tmpPosList.Add(_item);
                }
            }

            return tmpPosList.Count > 0;
        }

        private bool _checkReachEnemyNumMax()
        {
            // With no entered stage the maximum is not enforced and this returns false.
            if (_m_compArchery.enterStageInstance == null) return false;

            // Only loaded enemies count, so enemies still loading do not count toward the limit.
            // Example: enemy_num_max 5 with 5 loaded enemies returns true.
            if (_m_listEnemyUnit.Count < _m_compArchery.enterStageInstance.enemy_num_max){
                return false;
            }

            return true;
        }

        /// <summary>
        /// 敌人数量是否达到最低量
        /// </summary>
        /// <returns></returns>
        private bool _checkEnemyNumMin()
        {
            // True when at least enemy_num_min enemies are loaded; false when there is no entered
            // stage.
            if (_m_compArchery.enterStageInstance == null) return false;

            if(_m_compArchery.enterStageInstance.enemy_num_min <= _m_listEnemyUnit.Count){
                return true;
            }

            return false;
        }

        #region 冰冻时间相关
        /// <summary>
        /// 清理冰冻时间
        /// </summary>
        public void clearFrozenTime()
        {
            // Zero restarts the countdown at zero rather than stopping it, so the next tick runs
            // the freeze-end path.
            _setRemainFrozenTime(0);
        }

        /// <summary>
        /// 剩余时间
        /// </summary>
        private long _m_remainFrozenTimeMs = 0L;

        /// <summary>
        /// 剩余时间
        /// </summary>
        public long remainFrozenTimeMs {
            // Refreshed each frame by _tickRemainFrozenTime and held at 0 once the countdown has
            // stopped.
            get {
                return _m_remainFrozenTimeMs;
            }
        }

        /// <summary>
        /// 冻结结束时间
        /// </summary>
        private long _m_frozenDoneTime = 0L;

        /// <summary>
        /// 停止冰冻
        /// </summary>
        private bool _m_bIsStopFrozenTime = false;

        /// <summary>
        /// Called with the new remaining milliseconds whenever a tick sees a value different from
        /// the last one reported.
        /// </summary>
        private System.Action<long> _m_aOnRemainFrozenTimeChg = null;

        /// <summary>
        /// 剩余冰冻时间变化回调(1ms + ｜-变化间隔)
        /// </summary>
        public System.Action<long> onRemainFrozenTimeChg {
            get {
                return _m_aOnRemainFrozenTimeChg;
            }
            set {
                _m_aOnRemainFrozenTimeChg = value;
            }
        }

        /// <summary>
        /// Called once per countdown, after the skill has been ended and map speed restored.
        /// </summary>
        private System.Action _m_aOnRemainFrozenTimeDone = null;

        /// <summary>
        /// 剩余冰冻时间被清理回调
        /// </summary>
        public System.Action onRemainFrozenTimeDone {
            get {
                return _m_aOnRemainFrozenTimeDone;
            }
            set {
                _m_aOnRemainFrozenTimeDone = value;
            }
        }

        /// <summary>
        /// Handle returned by playClip for the freeze sound; endActivateTeamSkill stops it.
        /// </summary>
        private long _m_forzenAudioId = 0;

        #endregion

        #region 总冷却相关

        /// <summary>
        /// Remaining cooldown in milliseconds, recomputed each frame from _m_cdDoneTime; 0 means a
        /// skill may be activated.
        /// </summary>
        private long _m_remainCDTimeMs = 0L;

        public long remainCDTimeMs {
            get {
                return _m_remainCDTimeMs;
            }
        }

        /// <summary>
        /// Absolute end time in ALCommon.getNowTimeMill units; it does not move while the game is
        /// paused.
        /// </summary>
        private long _m_cdDoneTime = 0L;

        /// <summary>
        /// Set when the countdown reaches 0 so later ticks return at once; _setRemainSkillCDTime
        /// clears it.
        /// </summary>
        private bool _m_bIsStopCDTime = false;

        /// <summary>
        /// Called with the new remaining milliseconds whenever the value changes between ticks.
        /// </summary>
        private System.Action<long> _m_aOnRemainCDTimeChg = null;

        /// <summary>
        /// 剩余CD时间变化回调(1ms + ｜-变化间隔)
        /// </summary>
        public System.Action<long> onRemainCDTimeChg {
            get {
                return _m_aOnRemainCDTimeChg;
            }
            set {
                _m_aOnRemainCDTimeChg = value;
            }
        }

        /// <summary>
        /// Called once when the cooldown reaches 0, including right after it is cleared with 0.
        /// </summary>
        private System.Action _m_aOnRemainCDTimeDone = null;

        /// <summary>
        /// 剩余CD时间被清理回调
        /// </summary>
        public System.Action onRemainCDTimeDone {
            get {
                return _m_aOnRemainCDTimeDone;
            }
            set {
                _m_aOnRemainCDTimeDone = value;
            }
        }

        /// <summary>
        ///  开始技能冷却
        /// </summary>
        public void startSkillCDTime()
        {
            // The cooldown length comes from the game config's team_skill_cd_ms.
            _setRemainSkillCDTime(HotfixRefdataCoreMgr.instance.archeryGameCore.team_skill_cd_ms);
        }

        /// <summary>
        /// 清理技能时间
        /// </summary>
        public void clearSkillCDTime()
        {
            // Restarts the countdown at zero; the next tick stops it and fires the done callback.
            _setRemainSkillCDTime(0);
            
        }

        private void _setRemainSkillCDTime(long _remainTimeMs)
        {
            // The duration becomes an absolute end time. For example 8000 at now 1,000,000 ends at
            // 1,008,000, and a tick at 1,003,000 reports 5000.
            _m_cdDoneTime = _remainTimeMs + ALPackage.ALCommon.getNowTimeMill();
            // Priming the last value with the full duration means the change callback first fires
            // once time has actually passed.
            lastRemainCDTimeMs = _m_remainCDTimeMs = _remainTimeMs;
            _m_bIsStopCDTime = false;
        }
        #endregion
        #region 全局tick刷新
        /// <summary>
        /// 设置刷新冰冻时间
        /// </summary>
        /// <param name="_remainTimeMs"></param>
        private void _setRemainFrozenTime(long _remainTimeMs)
        {
            // Same scheme as the cooldown: for example 5000 at now 2,000,000 ends at 2,005,000,
            // and the stop flag is cleared so ticking resumes.
            _m_frozenDoneTime = _remainTimeMs + ALPackage.ALCommon.getNowTimeMill();
            lastRemainFrozenTimeMs = _m_remainFrozenTimeMs = _remainTimeMs;
            _m_bIsStopFrozenTime = false;
        }

        // 记录上一个剩余冰冻时间
        private long lastRemainFrozenTimeMs = 0; 
        // 记录上一个剩余冷却时间
        private long lastRemainCDTimeMs = 0;

        /// <summary>
        /// Called every frame from the frame task started in startGame. Both countdowns work from
        /// absolute end times, so frame rate and scroll pausing do not affect them.
        /// </summary>
        private void _update()
        {
            // 刷新剩余时间
            this._tickRemainFrozenTime();

            // 刷新技能CD冷却时间
            this._tickRemainCDTime();
        }

        private void _tickRemainFrozenTime()
        {
            // Once the end path has run, the countdown stays idle until _setRemainFrozenTime is
            // called again.
            if (_m_bIsStopFrozenTime) {
                return;
            }

            // Remaining time is recomputed from the end time on every tick and may go negative
            // before being clamped below.
            _m_remainFrozenTimeMs = _m_frozenDoneTime - ALPackage.ALCommon.getNowTimeMill();
            if (_m_remainFrozenTimeMs <= 0) {
                _m_remainFrozenTimeMs = 0;
                // Stopping first keeps the end path to a single run even if the calls below reset
                // or read the countdown.
                _m_bIsStopFrozenTime = true;

                // 冰冻时间结束 取消当前技能
                this.endActivateTeamSkill();
                // 恢复地图速度
                this._setMapMoveSpeed(UnityEngine.Mathf.Abs(_m_compArchery.enterStageInstance.khan_speed));
                if (_m_aOnRemainFrozenTimeDone != null) {
                    _m_aOnRemainFrozenTimeDone();
                }

                return ;
            }

            // Remaining time is in milliseconds, so this fires on almost every frame while the
            // countdown runs.
            if (lastRemainFrozenTimeMs != _m_remainFrozenTimeMs) {
                lastRemainFrozenTimeMs = _m_remainFrozenTimeMs;

                if (_m_aOnRemainFrozenTimeChg != null)
                {
                    _m_aOnRemainFrozenTimeChg(_m_remainFrozenTimeMs);
                }
            }
        }

        private void _tickRemainCDTime()
        {
            if (_m_bIsStopCDTime) {
                return;
            }

            // Same scheme as the freeze countdown, but reaching 0 only clamps, stops and fires the
            // done callback; no skill or speed state changes.
            _m_remainCDTimeMs = _m_cdDoneTime - ALPackage.ALCommon.getNowTimeMill();
            if (_m_remainCDTimeMs <= 0) {
                _m_remainCDTimeMs = 0;
                lastRemainCDTimeMs = 0;
                _m_bIsStopCDTime = true;

                if (_m_aOnRemainCDTimeDone != null) {
                    _m_aOnRemainCDTimeDone();
                }

                return;
            }

            if (lastRemainCDTimeMs != _m_remainCDTimeMs) {
                lastRemainCDTimeMs = _m_remainCDTimeMs;

                if (_m_aOnRemainCDTimeChg != null) {
                    _m_aOnRemainCDTimeChg(_m_remainCDTimeMs);
                }
            }
        }
        #endregion

        #region 更新任务
        /// <summary>
        /// 更新任务
        /// </summary>
        private void _initUpdateTask()
        {
            // Discarding first keeps a single frame task even when startGame is called repeatedly.
            this._discardUpdateTask();

            _m_ftFrameTask = NPMonoTaskFrameCall.makeFrameTask(this._update);
        }

        /// <summary>
        /// Leaves the countdowns at their last values; they resume from the absolute end times when
        /// the task restarts.
        /// </summary>
        private void _discardUpdateTask() {
            if (_m_ftFrameTask != null) {
                _m_ftFrameTask.discard();
            }
            _m_ftFrameTask = null;
        }
        #endregion


        #region 更新任务

        /// <summary>
        /// Self-rescheduling per-frame job. Each deal scrolls the unit root, loops the map
        /// segments, runs the manager's update and queues itself for the next frame. Changing the
        /// manager's session serial ends it without any handle to the task.
        /// </summary>
        private class MyUpdateTask : ALPackage._IALBaseMonoTask {
            /// <summary>
            /// Back-reference used to read and change the manager's private scroll state.
            /// </summary>
            private ArcheryGameMgr _m_mgrRoot = null;
            private long _m_lCurSerialize = 0;

            public MyUpdateTask(ArcheryGameMgr _mgr)
            {
                _m_mgrRoot = _mgr;

                // Snapshot of the session serial. A task created at serial 3 keeps running until
                // startGame, resetGame or pauseGame makes it 4.
                _m_lCurSerialize = _m_mgrRoot._m_lMySerialize;
            }

            public void deal()
            {
                // Returning here skips the re-queue at the end, which is what ends the loop for an
                // old session.
                if (_m_lCurSerialize != _m_mgrRoot._m_lMySerialize) {
                    return;
                }

                // 移动地图
                if (_m_mgrRoot._m_transUnitRoot != null && !_m_mgrRoot.isActivateSkillFreeze()) {
                    // Each frame's step is direction times deltaTime times speed times rate. For
                    // example forward, 0.02 s, speed 5 and rate 1 move 0.1 along +z. The step is
                    // skipped while the freeze skill is active or the root is unset, but update
                    // below still runs.
                    UnityEngine.Vector3 _move = this._m_mgrRoot._m_vMoveDir * UnityEngine.Time.deltaTime * (_m_mgrRoot._m_mapMoveSpeed * _m_mgrRoot._m_mapMoveRate);

                    _m_mgrRoot._m_transUnitRoot.localPosition = _m_mgrRoot._m_transUnitRoot.localPosition + _move;
                    // The same step accumulates in the offset used by the loop check and by
                    // cameraOffset.
                    _m_mgrRoot._m_vMoveOffset += _move;

                    // check position can loop move
                    if (_m_mgrRoot._m_transLoopMap1 != null) {
                        _checkAndLoopMap(_m_mgrRoot._m_transLoopMap1);
                    }

                    if (_m_mgrRoot._m_transLoopMap2 != null) {
                        _checkAndLoopMap(_m_mgrRoot._m_transLoopMap2);
                    }

                    if (_m_mgrRoot._m_transLoopMap3 != null) {
                        _checkAndLoopMap(_m_mgrRoot._m_transLoopMap3);
                    }
                }

                // update runs after scrolling, so units see this frame's root position. The task
                // then re-queues itself with addNextFrameTask.
                _m_mgrRoot.update();


                // 不断请求下一帧的任务
                ALPackage.ALMonoTaskMgr.instance.addNextFrameTask(this);
            }

            /// <summary>
            /// Moving forward, a segment more than one map length behind the offset jumps ahead by
            /// three lengths. Example with length 100: offset z 250 puts the threshold at 150, so a
            /// segment at 140 moves to 440.
            /// </summary>
            private void _checkAndLoopMap(UnityEngine.Transform _map) {
                if (_map == null) {
                    return;
                }

                // Exact vector equality works because _m_vMoveDir is only ever assigned forward or
                // back.
                if (_m_mgrRoot._m_vMoveDir == UnityEngine.Vector3.forward) {
                    if (_map.localPosition.z < (_m_mgrRoot._m_vMoveOffset.z - _m_mgrRoot._m_mapLength)) {
                        // 将地图直接向前进3段
                        _map.localPosition = _map.localPosition + _m_mgrRoot._m_vMoveDir * _m_mgrRoot._m_mapLength * 3f;

                    }
                } else if (_m_mgrRoot._m_vMoveDir == UnityEngine.Vector3.back) {
                    // Moving back, a segment more than one length ahead of the offset jumps back
                    // by three. Example with length 100: offset z -250 and a segment at -140
                    // differ by 110, so it moves to -440.
                    if ((_map.localPosition.z-_m_mgrRoot._m_vMoveOffset.z) > _m_mgrRoot._m_mapLength) {
                        // 将地图直接向后3段
                        _map.localPosition = _map.localPosition + _m_mgrRoot._m_vMoveDir * _m_mgrRoot._m_mapLength * 3f;
                    }
                }
            }
        }
        #endregion

        #region 状态类

        #region 空状态
        /// <summary>
        /// 空状态
        /// </summary>
        private class StateNone : RedBlueGames.LiteFSM.Hotfix.IState
        {
            /// <summary>
            /// Idle state with no work; it is left only through an explicit ChangeState, as in
            /// startGame.
            /// </summary>
            public StateNone() {
            }

            public int ID => (int)_EGameState.None;

            public void Enter(params object[] _params) {
            }

            public void Exit() {
            }

            public int Check(float _deltaTime, out object[] _param) {
                _param = null;
                return (int)_EGameState.None;
            }

            public void Update(float _deltaTime) {
            }
        }
        #endregion

        #region 初始化状态
        /// <summary>
        /// 初始化状态
        /// </summary>
        private class StateInit : RedBlueGames.LiteFSM.Hotfix.IState
        {
            private ArcheryGameMgr _m_mgr;
            /// <summary>
            /// Set in Enter only when the component has an entered stage. Without one, Check keeps
            /// returning Init and _m_bIsBusy stays true, so startGame is refused.
            /// </summary>
            private bool _m_bIsInitDone;

            public StateInit(ArcheryGameMgr _mgr) {
                _m_mgr = _mgr;
                _m_bIsInitDone = false;
            }

            public int ID => (int)_EGameState.Init;

            public void Enter(params object[] _params) {
                // Marks the manager busy, applies the stage's speed and direction, and sets the
                // player idle; Exit clears the busy flag and the done flag.
                _m_mgr._m_bIsBusy = true;
                if (_m_mgr._m_compArchery.enterStageInstance != null) {
                    _m_mgr.initStageSetting(_m_mgr._m_compArchery.enterStageInstance);
                    _m_bIsInitDone = true;
                }

                if (_m_mgr._m_player != null) {
                    _m_mgr._m_player.idle();
                }
            }

            public void Exit() {
                _m_bIsInitDone = false;
                _m_mgr._m_bIsBusy = false;
            }

            public int Check(float _deltaTime, out object[] _param) {
                _param = null;
                // Moves to Ready on the first check after a successful Enter.
                if (_m_bIsInitDone) {
                    return (int)_EGameState.Ready;
                }
                return (int)_EGameState.Init;
            }

            public void Update(float _deltaTime) {
            }
        }
        #endregion

        #region 准备状态
        /// <summary>
        /// 准备状态
        /// </summary>
        private class StateReady : RedBlueGames.LiteFSM.Hotfix.IState
        {
            private ArcheryGameMgr _m_mgr;

            /// <summary>
            /// Set by the press handler and read by Check on the next machine update.
            /// </summary>
            private bool _m_bStartTargeting;

            public StateReady(ArcheryGameMgr _mgr) {
                _m_mgr = _mgr;
            }

            public int ID => (int)_EGameState.Ready;

            public void Enter(params object[] _params) {
                // Subscribes on both scene singletons (normal and reward stage); Exit removes both
                // subscriptions.
                GTDAddsceneArchery.instance.onPress += _onSightStart;
                GTDAddsceneArcheryRewardStage.instance.onPress += _onSightStart;

                // 以屏幕中心调整玩家朝向
                UnityEngine.Vector3 screenPos = new UnityEngine.Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
                UnityEngine.RaycastHit hit;
                // Faces the player toward the screen centre, but only if a ray from it hits the
                // aim ground layer; otherwise facing stays as it was.
                if (UnityEngine.Physics.Raycast(((ALPackage.ALCameraController)WCGCameraController.instance).controlCamera.ScreenPointToRay(screenPos), out hit, float.MaxValue, HotfixConst.Mask_archery_take_aim_raycast_ground))
                {
                    if (_m_mgr._m_player != null)
                    {
                        _m_mgr._m_player.setLocalEulerAnglesByScreen(screenPos);
                    }

                    return;
                }
            }

            public void Exit() {
                GTDAddsceneArchery.instance.onPress -= _onSightStart;
                GTDAddsceneArcheryRewardStage.instance.onPress -= _onSightStart;
                // Reset so that re-entering Ready waits for a fresh press.
                _m_bStartTargeting = false;
            }

            public int Check(float _deltaTime, out object[] _param) {
                _param = null;

                // A press leads to TakeAim with no parameters.
                if (_m_bStartTargeting) {
                    return (int)_EGameState.TakeAim;
                }

                return (int)_EGameState.Ready;
            }

            public void Update(float _deltaTime) {
            }

            private void _onSightStart() {
                _m_bStartTargeting = true;
            }
        }
        #endregion

        #region 瞄准状态
        /// <summary>
        /// 瞄准状态
        /// </summary>
        private class StateTakeAim : RedBlueGames.LiteFSM.Hotfix.IState
        {
            private ArcheryGameMgr _m_mgr;

            private bool _m_bConfirmShooting;
            /// <summary>
            /// Screen position from the confirm message, handed to ArrowFly as its only parameter.
            /// </summary>
            private UnityEngine.Vector2 _m_targetPos;
            private bool _m_sightCancel;
            private bool _m_bInvalidShooting;
    

            public StateTakeAim(ArcheryGameMgr _mgr) {
                _m_mgr = _mgr;
            }

            public int ID => (int)_EGameState.TakeAim;

            public void Enter(params object[] _params) {
                // Listens for confirm, sight moves, cancel, invalid and unused shots on both
                // scenes. The skill effect is shown only when a skill is active.
                ALPackage.ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_CONFIRM_SHOOTING, _onArcheryConfirmShooting);
                GTDAddsceneArchery.instance.onSightPosChg += _onSightPosChg;
                GTDAddsceneArcheryRewardStage.instance.onSightPosChg += _onSightPosChg;

                ALPackage.ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_SIGHT_CANCEL, _onArcherySightCancel);
                ALPackage.ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);
                ALPackage.ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_UN_USE_SHOOTING, _onArcheryUnUse);

                if (_m_mgr._m_player != null) {
                    _m_mgr._m_player.takeAim();

                    // 显示技能光效
                    if (_m_mgr.hasActivateSkill) {
                        _m_mgr._m_player.showSkillSfx();
                    }
                }
            }

            public void Exit() {
                // Unregisters every handler added in Enter and resets every flag, so each visit
                // starts clean and the skill effect is hidden.
                ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_CONFIRM_SHOOTING, _onArcheryConfirmShooting);
                GTDAddsceneArchery.instance.onSightPosChg -= _onSightPosChg;
                GTDAddsceneArcheryRewardStage.instance.onSightPosChg -= _onSightPosChg;

                ALPackage.ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_SIGHT_CANCEL, _onArcherySightCancel);
                ALPackage.ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);
                ALPackage.ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_UN_USE_SHOOTING, _onArcheryUnUse);

                _m_bConfirmShooting = false;
                _m_sightCancel = false;
                _m_bInvalidShooting = false;

                if (_m_mgr._m_player != null) {
                    _m_mgr._m_player.hideSkillSfx();
                }
            }

            public int Check(float _deltaTime, out object[] _param) {
                _param = null;

                // Cancel and invalid shots take priority over a confirm that arrived in the same
                // frame.
                if (_m_sightCancel || _m_bInvalidShooting) {
                    return (int)_EGameState.Ready;
                }

                if (_m_bConfirmShooting) {
                    _param = new object[] { _m_targetPos };
                    return (int)_EGameState.ArrowFly;
                }

                return (int)_EGameState.TakeAim;
            }

            public void Update(float _deltaTime) {
            }

            private void _onArcheryConfirmShooting(params object[] _objs)
            {
                // Messages without an argument are ignored; the first argument is unboxed as a
                // Vector2 screen position.
                if (_objs == null || _objs.Length < 1)
                {
                    return;
                }
                _m_bConfirmShooting = true;
                _m_targetPos = (UnityEngine.Vector2)_objs[0];
            }

            private void _onSightPosChg(UnityEngine.Vector2 _screenPos)
            {
                UnityEngine.RaycastHit hit;
                // The player turns only when the ray through the sight hits the aim ground layer;
                // misses leave the facing unchanged.
                if (UnityEngine.Physics.Raycast(((ALPackage.ALCameraController)WCGCameraController.instance).controlCamera.ScreenPointToRay(_screenPos), out hit, float.MaxValue, HotfixConst.Mask_archery_take_aim_raycast_ground))
                {
                    if (_m_mgr._m_player != null)
                    {
                        _m_mgr._m_player.setLocalEulerAnglesByScreen(_screenPos);
                    }
                    return;
                }
            }

            private void _onArcherySightCancel() {
                _m_sightCancel = true;

                if (_m_mgr._m_player != null) {
                    _m_mgr._m_player.idle();
                }
            }

            private void _onArcheryInvalidShooting()
            {
                // An invalid shot returns to Ready with the player idle, like a cancel.
                _m_bInvalidShooting = true;
                
                if (_m_mgr._m_player != null)
                {
                    _m_mgr._m_player.idle();
                }
            }

            private void _onArcheryUnUse() {
                // An unused shot is treated as a cancel: back to Ready with the player idle.
                _m_sightCancel = true;

                if (_m_mgr._m_player != null) {
                    _m_mgr._m_player.idle();
                }
            }
        }
        #endregion

        #region 箭飞行状态
        /// <summary>
        /// 箭飞行状态
        /// </summary>
        private class StateArrowFly : RedBlueGames.LiteFSM.Hotfix.IState
        {
            private ArcheryGameMgr _m_mgr;

            /// <summary>
            /// Set from ARCHERY_SHOOTING_DONE. Together with _m_bIsHitEnemy it decides between
            /// ArrowHit and Ready.
            /// </summary>
            private bool _m_flyDone = false;
            private bool _m_bIsHitEnemy = false;
            private bool _m_bInvalidShooting;


            public StateArrowFly(ArcheryGameMgr _mgr) {
                _m_mgr = _mgr;
                _m_flyDone = false;
                _m_bInvalidShooting = false;
            }

            public int ID => (int)_EGameState.ArrowFly;

            public void Enter(params object[] _objs) {
                // The state is left on ARCHERY_SHOOTING_DONE, ARCHERY_INVALID_SHOOTING or a new
                // press.
                ALPackage.ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_SHOOTING_DONE, _onArcheryShootingDone);
                ALPackage.ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);

                GTDAddsceneArchery.instance.onPress += _onSightStart;
                GTDAddsceneArcheryRewardStage.instance.onPress += _onSightStart;

                // Without a parameter nothing is shot and the state waits for one of those events.
                if (_objs != null && _objs.Length > 0) {
                    UnityEngine.Vector2 _targetPos = (UnityEngine.Vector2)_objs[0];
                    if (_m_mgr._m_player != null) {
                        _m_flyDone = false;
                        // Passes the active skill's id, or 0 when no skill is active.
                        _m_mgr._m_player.shooting(_targetPos, _m_mgr.curActivateSkill != null ? _m_mgr.curActivateSkill.id : 0);
                    }
                }
            }

            public void Exit() {
                ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_SHOOTING_DONE, _onArcheryShootingDone);
                ALPackage.ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);
                GTDAddsceneArchery.instance.onPress -= _onSightStart;
                GTDAddsceneArcheryRewardStage.instance.onPress -= _onSightStart;
                _m_flyDone = false;
                _m_bIsHitEnemy = false;
                _m_bInvalidShooting = false;
            }

            public int Check(float _deltaTime, out object[] _param) {
                _param = null;

                // An invalid shot wins over a finished flight in the same frame.
                if (_m_bInvalidShooting) {
                    return (int)_EGameState.Ready;
                }

                // A hit leads to ArrowHit and a miss straight back to Ready.
                if (_m_flyDone) {
                    if (_m_bIsHitEnemy) {
                        return (int)_EGameState.ArrowHit;
                    } else {
                        return (int)_EGameState.Ready;
                    }
                }
                return (int)_EGameState.ArrowFly;
            }

            public void Update(float _deltaTime) {
            }

            private void _onArcheryShootingDone(params object[] _objs) {
                if (_objs == null || _objs.Length < 1) {
                    return;
                }

                _m_flyDone = true;
                // The first argument is the hit flag, unboxed as bool.
                _m_bIsHitEnemy = (bool)_objs[0];
            }

            private void _onArcheryInvalidShooting()
            {
                _m_bInvalidShooting = true;
            }

            // 按下时重新进入瞄准
            private void _onSightStart() {
                // Unlike the other handlers, which only set flags for Check, this switches state
                // directly from the press event, so the player can start aiming again while the
                // arrow is still flying.
                _m_mgr.stateMachine.ChangeState((int)_EGameState.TakeAim);
            }
        }
        #endregion

        #region 箭击中状态
        /// <summary>
        /// Pass-through state: Enter sets the done flag, so the first Check after entering returns
        /// Ready.
        /// </summary>
        private class StateArrowHit : RedBlueGames.LiteFSM.Hotfix.IState
        {
            private ArcheryGameMgr _m_mgr;

            private bool _m_bHitDone = false;
            

            public StateArrowHit(ArcheryGameMgr _mgr) {
                _m_mgr = _mgr;
            }

            public int ID => (int)_EGameState.ArrowHit;

            public void Enter(params object[] _params) {
                _m_bHitDone = true;
            }

            public void Exit() {
                _m_bHitDone = false;
            }

            public int Check(float _deltaTime, out object[] _param) {
                _param = null;

                if (_m_bHitDone) {
                    return (int)_EGameState.Ready;
                }
                
                return (int)_EGameState.ArrowHit;
            }

            public void Update(float _deltaTime) {
            }
        }
        #endregion

        #region 技能瞄准状态
        /// <summary>
        /// 技能瞄准状态
        /// </summary>
        private class StateSkillTakeAim : RedBlueGames.LiteFSM.Hotfix.IState
        {
            private ArcheryGameMgr _m_mgr;

            private bool _m_bConfirmShooting = false;
            /// <summary>
            /// Targets received when the skill button is released. The list is cleared on each
            /// Enter and handed by reference to SkillArrowFly.
            /// </summary>
            private System.Collections.Generic.List<ArcheryGameUnitEnemy> _m_listEnemy;
            private bool _m_sightCancel = false;
            private bool _m_bInvalidShooting;

            public StateSkillTakeAim(ArcheryGameMgr _mgr) {
                _m_mgr = _mgr;

                _m_listEnemy = new System.Collections.Generic.List<ArcheryGameUnitEnemy>();
            }

            public int ID => (int)_EGameState.SkillTakeAim;

            public void Enter(params object[] _params) {
                // Unlike TakeAim, the shot is confirmed by releasing the skill button, which
                // delivers the target list, and the skill effect is always shown.
                GTDAddsceneArchery.instance.onUnPressUseSkill += _onUnPressUseSkill;
                GTDAddsceneArchery.instance.onSightPosChg += _onSightPosChg;

                GTDAddsceneArcheryRewardStage.instance.onUnPressUseSkill += _onUnPressUseSkill;
                GTDAddsceneArcheryRewardStage.instance.onSightPosChg += _onSightPosChg;
                ALPackage.ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_SIGHT_CANCEL, _onArcherySightCancel);
                ALPackage.ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);
                ALPackage.ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_UN_USE_SHOOTING, _onArcheryUnUse);
                // Clearing on entry drops targets left from the previous visit.
                _m_listEnemy.Clear();
                if (_m_mgr._m_player != null) {
                    _m_mgr._m_player.takeAim();
                    _m_mgr._m_player.showSkillSfx();
                }
            }

            public void Exit() {
                GTDAddsceneArchery.instance.onUnPressUseSkill -= _onUnPressUseSkill;
                GTDAddsceneArchery.instance.onSightPosChg -= _onSightPosChg;

                GTDAddsceneArcheryRewardStage.instance.onUnPressUseSkill -= _onUnPressUseSkill;
                GTDAddsceneArcheryRewardStage.instance.onSightPosChg -= _onSightPosChg;
                ALPackage.ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_SIGHT_CANCEL, _onArcherySightCancel);
                ALPackage.ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);
                ALPackage.ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_UN_USE_SHOOTING, _onArcheryUnUse);

                _m_bConfirmShooting = false;
                _m_sightCancel = false;
                _m_bInvalidShooting = false;

                if (_m_mgr._m_player != null) {
                    _m_mgr._m_player.hideSkillSfx();
                }
            }

            public int Check(float _deltaTime, out object[] _param) {
                _param = null;

                // Cancel and invalid shots take priority over a release in the same frame.
                if (_m_sightCancel || _m_bInvalidShooting) {
                    return (int)_EGameState.Ready;
                }

                if (_m_bConfirmShooting) {
                    // The target list, not a screen position, is the single parameter passed to
                    // SkillArrowFly.
                    _param = new object[] { _m_listEnemy };
                    return (int)_EGameState.SkillArrowFly;
                }

                return (int)_EGameState.SkillTakeAim;
            }

            public void Update(float _deltaTime) {
            }

            private void _onUnPressUseSkill(System.Collections.Generic.List<ArcheryGameUnitEnemy> _listTargetEnemy) { // 确认射击
                _m_bConfirmShooting = true;
                // Appends the released targets to this state's own list.
                _m_listEnemy.AddRange(_listTargetEnemy);
            }

            private void _onSightPosChg(UnityEngine.Vector2 _screenPos) {
                UnityEngine.RaycastHit hit;
                if (UnityEngine.Physics.Raycast(((ALPackage.ALCameraController)WCGCameraController.instance).controlCamera.ScreenPointToRay(_screenPos), out hit, float.MaxValue, HotfixConst.Mask_archery_take_aim_raycast_ground))
                {
                    if (_m_mgr._m_player != null)
                    {
                        _m_mgr._m_player.setLocalEulerAnglesByScreen(_screenPos);
                    }
                    return;
                }
            }

            private void _onArcherySightCancel() {
                _m_sightCancel = true;

                if (_m_mgr._m_player != null) {
                    _m_mgr._m_player.idle();
                }
            }

            private void _onArcheryInvalidShooting()
            {
                _m_bInvalidShooting = true;
                
                if (_m_mgr._m_player != null)
                {
                    _m_mgr._m_player.idle();
                }
            }

            private void _onArcheryUnUse() {
                _m_sightCancel = true;

                if (_m_mgr._m_player != null) {
                    _m_mgr._m_player.idle();
                }
            }
        }
        #endregion

        #region 技能箭飞行状态
        /// <summary>
        /// 技能箭飞行状态
        /// </summary>
        private class StateSkillArrowFly : RedBlueGames.LiteFSM.Hotfix.IState
        {
            private ArcheryGameMgr _m_mgr;

            private bool _m_flyDone = false;
            private bool _m_bIsHitEnemy = false;
            private bool _m_bInvalidShooting;


            public StateSkillArrowFly(ArcheryGameMgr _mgr) {
                _m_mgr = _mgr;
                _m_flyDone = false;
                _m_bInvalidShooting = false;
            }

            public int ID => (int)_EGameState.SkillArrowFly;

            /// <summary>
            /// Fires at the target list from SkillTakeAim and then ends the active skill. The skill
            /// id is read before endActivateTeamSkill clears it, and ending starts the cooldown and
            /// empties the manager's selected targets.
            /// </summary>
            public void Enter(params object[] _objs) {
                ALPackage.ALMsgSys.RegisterMsg(HotfixMsgType.ARCHERY_SHOOTING_DONE, _onArcheryShootingDone);
                ALPackage.ALMsgSys.RegisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);

                if (_objs != null && _objs.Length > 0) {
                    // The as-cast yields null for a parameter of any other type.
                    System.Collections.Generic.List<ArcheryGameUnitEnemy> _targetEnemyList = _objs[0] as System.Collections.Generic.List<ArcheryGameUnitEnemy>;
                    if (_m_mgr._m_player != null) {
                        _m_flyDone = false;
                        _m_mgr._m_player.shooting(_targetEnemyList, _m_mgr.curActivateSkill != null ? _m_mgr.curActivateSkill.id : 0);
                        // Runs only when a player exists; without one, the skill stays active.
                        _m_mgr.endActivateTeamSkill();
                    }
                }
            }

            public void Exit() {
                ALPackage.ALMsgSys.UnregisterMsg(HotfixMsgType.ARCHERY_SHOOTING_DONE, _onArcheryShootingDone);
                ALPackage.ALMsgSys.UnregisterMsgAct(HotfixMsgType.ARCHERY_INVALID_SHOOTING, _onArcheryInvalidShooting);
               
                _m_flyDone = false;
                _m_bIsHitEnemy = false;
                _m_bInvalidShooting = false;
            }

            /// <summary>
            /// Same outcome rules as ArrowFly, but with no press handler, so a new aim cannot
            /// interrupt a skill shot.
            /// </summary>
            public int Check(float _deltaTime, out object[] _param) {
                _param = null;

                if (_m_bInvalidShooting) {
                    return (int)_EGameState.Ready;
                }

                if (_m_flyDone) {
                    if (_m_bIsHitEnemy) {
                        return (int)_EGameState.ArrowHit;
                    } else {
                        return (int)_EGameState.Ready;
                    }
                }
                return (int)_EGameState.SkillArrowFly;
            }

            public void Update(float _deltaTime) {
            }

            private void _onArcheryShootingDone(params object[] _objs) {
                if (_objs == null || _objs.Length < 1) {
                    return;
                }

                _m_flyDone = true;
                _m_bIsHitEnemy = (bool)_objs[0];
            }

            private void _onArcheryInvalidShooting()
            {
                _m_bInvalidShooting = true;
            }
        }
        #endregion

        #region 退出状态

        /// <summary>
        /// 游戏退出状态
        /// </summary>
        private class StateQuit : RedBlueGames.LiteFSM.Hotfix.IState
        {
            /// <summary>
            /// Holds a manager reference but does no work.
            /// </summary>
            private ArcheryGameMgr _m_mgr;

            public StateQuit(ArcheryGameMgr _mgr) {
                _m_mgr = _mgr;
            }

            public int ID => (int)_EGameState.Quit;

            public void Enter(params object[] _params) {
            }

            public void Exit() {
            }

            public int Check(float _deltaTime, out object[] _param) {
                _param = null;
                // Once entered it stays in Quit until something calls ChangeState.
                return (int)_EGameState.Quit;
            }

            public void Update(float _deltaTime) {
            }
        }
        #endregion
        #endregion
    }
}
