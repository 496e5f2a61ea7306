/*
 * Runs a timing minigame in a window: a pole swings like a pendulum about the anchor, the cube of
 * the selected wood hangs at its tip, and pressing build drops the cube while the server decides
 * where it lands on the stack. Showing the window loads the stacked blocks from the mountain
 * component, picks a wood that is in stock, asks for a round start, and starts a per-frame task
 * that works out the swing from the wall clock. A drop sends the place request with a time mapped
 * onto the server clock and tweens the cube down. A two-step counter waits for both that tween and
 * the server reply before setCubeAction lands, tips or drops the cube, prepares the next one and,
 * when the pole is finished, queues the reward window whose callback resets the game. Block
 * updates from the server refresh the count, score and grade separately, and all cube objects come
 * from one shared cache and go back to it on reset, hide and discard.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using ALPackage;
using DG.Tweening;
using Hotfix.HotfixEnum;
using CommonEnum;
using Hotfix.GS2GC.p200_MountainOp;

namespace FENTEDOR.Hotfix{
    /// <summary>
    /// _onShowWndMG clears _m_blockList and uses the tab list, both created in _onWndInitDoneMG, so
    /// that method has to run before the window is shown.
    /// </summary>
    public class GUIWndMountainMakeManigan : NPGGUIPrefabSubWndCustom {
        #region Members
        // 对应GUIWnd
        public GameObject btnBuild;
        /// <summary>
        /// txtSocre shows the sum of the block scores; txtLen shows the placed block count over the
        /// pole length limit from config.
        /// </summary>
        public TextEx txtSocre;
        public TextEx txtLen;
        public GameObject anchor;
        public GameObject pole;
        public GameObject floor;
        /// <summary>
        /// targetGo's local y is the base of the stack: block i rests at targetGo.y +
        /// (i+1)*_m_height. bottomGo's local y is where cubes that miss end up.
        /// </summary>
        public GameObject targetGo;
        public GameObject bottomGo;
        /// <summary>
        /// _setCurGrade enables at most one of these five grade badges.
        /// </summary>
        public GameObject BGo;
        public GameObject AGo;
        public GameObject SGo;
        public GameObject SSGo;
        public GameObject SSSGo;
        /// <summary>
        /// Scrolled down together with floor, one cube height per block, once the stack reaches
        /// dropCount.
        /// </summary>
        public GameObject bgMoveGo;
        public GameObject btnEnd;
        /// <summary>
        /// Placement rating tips; _showGradeTip enables at most one of them together with
        /// curScoreTip.
        /// </summary>
        public GameObject NONETip;
        public GameObject GOODTip;
        public GameObject GREATTip;
        public GameObject PERFECTTip;
        public GameObject curScoreTip;
        public TextEx curScoreText;
        /// <summary>
        /// Tab widgets paired by index with woodId1..woodId3. _onWndInitDoneMG builds tabs only
        /// when there are exactly three.
        /// </summary>
        public GGUIMonoCommonTab[] togList;
        /// <summary>
        /// Material item ids for the three tabs. getEnoughWoodId also tries them in this order,
        /// after initWoodId.
        /// </summary>
        public int woodId1;
        public int woodId2;
        public int woodId3;
        public int initWoodId;
        /// <summary>
        /// Stack size from which the floor and background scroll down: each landed block beyond it
        /// moves them one _m_height lower.
        /// </summary>
        public int dropCount;
        public int collideSfxId;
        /// <summary>
        /// Duration of the drop tween, in seconds as DOTween durations are.
        /// </summary>
        public float dropTime;

        /// <summary>
        /// Tab controllers built in _onWndInitDoneMG; _m_wSelectTabWnd is the one currently marked
        /// selected.
        /// </summary>
        private List<GUIWndMountainMakeTotemTab> _m_lTabWndList;
        private GUIWndMountainMakeTotemTab _m_wSelectTabWnd;

        /// <summary>
        /// Material of the selected tab. Cubes are created for it, place requests are sent with it,
        /// and stock checks after each drop use it.
        /// </summary>
        private long _m_curSelectWoodId;

        /// <summary>
        /// Per-frame task that calls _calcPosition. It exists only between _initUpdateTask and
        /// _discardUpdateTask.
        /// </summary>
        private NPMonoTaskFrameCall _m_ftFrameTask;
        // 初始位置
        private float _m_startX;
        /// <summary>
        /// _m_startX/_m_startY are the left end of the swing (swing phase 0), set by
        /// _resetPosition.
        /// </summary>
        private float _m_startY;
        /// <summary>
        /// Client epoch milliseconds at which the current swing round began. Every swing phase is
        /// measured from it, and _onRetRoundStart only accepts a reply that echoes this value.
        /// </summary>
        private long _m_startTime;
        /// <summary>
        /// Server start time of the round. It is 0 until the matching round-start reply arrives,
        /// and _onClickBuild refuses to drop while it is 0.
        /// </summary>
        private long _m_serverStartTime;
        /// <summary>
        /// Local copy of the mountain component's blocks, always refilled by clearing it and
        /// calling AddRangeBlock. Its count is the current stack height.
        /// </summary>
        private List<Block> _m_blockList;
        /// <summary>
        /// Set from the build click until the landed or fallen cube has been handled. While set,
        /// tab changes are ignored and the hanging cube stops following the pole.
        /// </summary>
        private bool _m_isDrop;
        // 最左边顶点
        private float _m_lastVertexLeft;
        // 最右边顶点
        private float _m_lastVertexRight;

        /// <summary>
        /// _m_R is the pendulum radius; _m_width and _m_height are the cube size. All three come
        /// from the general config in _onWndInitDoneMG.
        /// </summary>
        private float _m_R;
        private float _m_width;
        private float _m_height;
        /// <summary>
        /// _m_angle is half the swing in degrees, so the pole turns between -_m_angle and
        /// +_m_angle. _m_T is one full left-right-left period in the same milliseconds as the
        /// timestamps. Both come from getAngleSetting and can change as the pole grows.
        /// </summary>
        private int _m_angle;
        private int _m_T;

        /// <summary>
        /// The one collide effect currently playing; starting a new one discards the old.
        /// </summary>
        private UISfxObj _m_sfxObj;
        private GameObject_CacheMgrAutoLoad _m_goCacheMgr;

        /// <summary>
        /// Every cube object on screen, including the hanging one, paired with the cache key it was
        /// popped under so it can be pushed back to the same pool.
        /// </summary>
        private List<KeyValuePair<string, GameObject>> _m_cubeList;

        /// <summary>
        /// The cube hanging at the pole or falling. It is null between a finished drop and the next
        /// _createCube callback. _m_cueCubeKey holds its cache key.
        /// </summary>
        private GameObject _m_curGo;
        private string _m_cueCubeKey;

        /// <summary>
        /// Joins the drop tween and the place reply: the total is 2, each adds one done step in
        /// either order, and setCubeAction runs when both are done.
        /// </summary>
        private ALStepCounter _m_scStepCounter;
        /// <summary>
        /// Server verdict for the latest drop: landing offset, rating, added score and whether the
        /// pole is finished. setCubeAction reads it.
        /// </summary>
        private GS2GC_200_002_RetPlacePole _m_placeResult;

        /// <summary>
        /// Creates the cache on first use, so every pop and push-back shares one instance under the
        /// "CubeGoRoot" root.
        /// </summary>
        private GameObject_CacheMgrAutoLoad GoCacheMgr {
            get {
                if(null == _m_goCacheMgr) {
                    _m_goCacheMgr = new GameObject_CacheMgrAutoLoad("CubeGoRoot");
                }
                return _m_goCacheMgr;
            }
        }

        /// <summary>
        /// Source of the block list and target of the round start, place and end requests.
        /// </summary>
        private ActivityMountainComponent _m_mountainComp;

        #endregion



        #region WndFunc
        public GUIWndMountainMakeManigan(string _monoAssetPath,string _monoObjName, Transform _parent)
            :base(_monoAssetPath,_monoObjName,_parent) {

        }
		
        
		/// <summary>
		/// The handlers are registered before _resetPosition sends the round start request below,
		/// so its reply can be handled.
		/// </summary>
		protected override void _onShowWndMG(){
            _m_isDrop = false;
            ALMsgSys.RegisterMsg((int)EMgNetMsg.GC2GS_PlacePole, this._onBlockUpdate);
            ALMsgSys.RegisterMsg((int)EMgNetMsg.GC2GS_PlacePole_Ret, this._onRetPlacePole);
            ALMsgSys.RegisterMsg((int)EMgNetMsg.GC2GS_RoundStart_Ret, this._onRetRoundStart);
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_BUY_SHOP,this._onActivityBuyShop);
            ALMsgSys.RegisterMsg((int)EMgNetMsg.GC2GS_FinishPole_Ret, this._onRetEndPole);

            // initWoodId is read again from the window property, then replaced by the first
            // material that is in stock. If none is in stock, it keeps the property value.
            initWoodId = wnd.GetSingleIntProperty("initWoodId");
            if(getEnoughWoodId() != -1) {
                initWoodId = getEnoughWoodId();
            }

            _m_mountainComp = ModelUtil.mountainComponent;
            // The list was created in _onWndInitDoneMG and is refilled here from the component
            // rather than replaced.
            _m_blockList.Clear();
            _m_mountainComp.AddRangeBlock(_m_blockList);

            // The swing angle and period depend on the current stack length, so this must come
            // after the block list is filled.
            MountPoleLengthExtraScoreRefObj _info = getAngleSetting();
            if (_info != null) {
                _m_angle = _info.angle;
                _m_T = _info.game_cycle_time;
            }

            // Selecting the tab also creates the hanging cube for that wood, provided it is in
            // stock.
            _selectTab(initWoodId);

            ALUGUICommon.setLabelTxt(txtLen, _m_blockList.Count + "/" + HotfixRefdataCoreMgr.instance.mountGeneralCore.pole_length_limit);

            int score = 0;
            for(int i = 0; i < _m_blockList.Count; i++) {
                score += _m_blockList[i].score;
            }
            ALUGUICommon.setLabelTxt(txtSocre, TextTranslate.instance.getLanguage("#1_mountain_tokens", score));

            // Ending is offered only once at least one block is on the pole.
            ALUGUICommon.setGameObjEnable(btnEnd, _m_blockList.Count > 0);

            _initCubeList();
            _resetPosition();

            // With no blocks, the landing range is the initial target centred on 0; a width of 200
            // gives -100..100. Otherwise the _initCubeList callbacks set it from the block
            // offsets.
            if(_m_blockList.Count == 0) {
                _m_lastVertexLeft = -HotfixRefdataCoreMgr.instance.mountGeneralCore.init_target_width / 2;
                _m_lastVertexRight = HotfixRefdataCoreMgr.instance.mountGeneralCore.init_target_width / 2;
            }

            ALUGUICommon.setGameObjEnable(NONETip, false);
            ALUGUICommon.setGameObjEnable(GOODTip, false);
            ALUGUICommon.setGameObjEnable(GREATTip, false);
            ALUGUICommon.setGameObjEnable(PERFECTTip, false);
            ALUGUICommon.setGameObjEnable(curScoreTip, false);

            // Starts the per-frame swing only after _resetPosition has set _m_startTime.
            this._initUpdateTask();
        }
		
		/// <summary>
		/// Undoes _onShowWndMG: handlers and frame task first, so no reply or frame touches the
		/// cubes being returned.
		/// </summary>
		protected override void _onHideWnd(){
            ALMsgSys.UnregisterMsg((int)EMgNetMsg.GC2GS_PlacePole, _onBlockUpdate);
            ALMsgSys.UnregisterMsg((int)EMgNetMsg.GC2GS_PlacePole_Ret, _onRetPlacePole);
            ALMsgSys.UnregisterMsg((int)EMgNetMsg.GC2GS_RoundStart_Ret, _onRetRoundStart);
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_BUY_SHOP,_onActivityBuyShop);
            ALMsgSys.UnregisterMsg((int)EMgNetMsg.GC2GS_FinishPole_Ret, _onRetEndPole);

            this._discardUpdateTask();

            // Every tracked cube, the hanging one included, goes back to the cache under its own
            // key.
            _m_cubeList.ForEach((_pair)=>{
                GoCacheMgr.pushBackItem(_pair.Key, _pair.Value);
            });
            _m_cubeList.Clear();
            _m_curGo = null;
            _m_cueCubeKey = null;
            _m_blockList.Clear();
            _m_placeResult = null;

            if (_m_sfxObj != null) {
                _m_sfxObj.discard();
            }
            _m_sfxObj = null;
        }
		
        /// <summary>
        /// Resets each tab controller, skipping null entries; the cubes and game state are left as
        /// they are.
        /// </summary>
        protected override void _onReset() {
            if(_m_lTabWndList != null) {
                GUIWndMountainMakeTotemTab lMakeTotemTab = null;
                for(int i = 0; i < _m_lTabWndList.Count; i++) {
                    lMakeTotemTab = _m_lTabWndList[i];
                    if(null == lMakeTotemTab)
                        continue;

                    lMakeTotemTab.resetWnd();
                }
            }
        }

        /// <summary>
        /// Discards and drops the tab controllers, returns all cubes to the cache, and clears the
        /// step counter so a pending drop callback has nothing registered.
        /// </summary>
        protected override void _onDiscard() {
            if(_m_lTabWndList != null) {
                GUIWndMountainMakeTotemTab lMakeTotemTab = null;
                for(int i = 0; i < _m_lTabWndList.Count; i++) {
                    lMakeTotemTab = _m_lTabWndList[i];
                    if(null == lMakeTotemTab)
                        continue;

                    lMakeTotemTab.discard();
                }
                _m_lTabWndList.Clear();
                _m_lTabWndList = null;
            }

            _m_cubeList.ForEach((_pair)=>{
                GoCacheMgr.pushBackItem(_pair.Key, _pair.Value);
            });
            _m_cubeList.Clear();
            _m_blockList.Clear();
            _m_scStepCounter.resetAll();
            _m_placeResult = null;

            this._discardUpdateTask();

            if (_m_sfxObj != null) {
                _m_sfxObj.discard();
            }
            _m_sfxObj = null;
        }

        /// <summary>
        /// Binds the window's serialized properties, wires the buttons, reads cube geometry from
        /// config and builds one tab controller per wood.
        /// </summary>
        protected override void _onWndInitDoneMG() {
            base._onWndInitDoneMG();

            btnBuild = wnd.GetSingleProperty("btnBuild") as GameObject;
            txtSocre = wnd.GetSingleProperty("txtSocre") as TextEx;
            txtLen = wnd.GetSingleProperty("txtLen") as TextEx;
            anchor = wnd.GetSingleProperty("anchor") as GameObject;
            pole = wnd.GetSingleProperty("pole") as GameObject;
            floor = wnd.GetSingleProperty("floor") as GameObject;
            targetGo = wnd.GetSingleProperty("targetGo") as GameObject;
            bottomGo = wnd.GetSingleProperty("bottomGo") as GameObject;
            BGo = wnd.GetSingleProperty("BGo") as GameObject;
            AGo = wnd.GetSingleProperty("AGo") as GameObject;
            SGo = wnd.GetSingleProperty("SGo") as GameObject;
            SSGo = wnd.GetSingleProperty("SSGo") as GameObject;
            SSSGo = wnd.GetSingleProperty("SSSGo") as GameObject;
            bgMoveGo = wnd.GetSingleProperty("bgMoveGo") as GameObject;
            btnEnd = wnd.GetSingleProperty("btnEnd") as GameObject;
            NONETip = wnd.GetSingleProperty("NONETip") as GameObject;
            GOODTip = wnd.GetSingleProperty("GOODTip") as GameObject;
            GREATTip = wnd.GetSingleProperty("GREATTip") as GameObject;
            PERFECTTip = wnd.GetSingleProperty("PERFECTTip") as GameObject;
            curScoreTip = wnd.GetSingleProperty("curScoreTip") as GameObject;
            curScoreText = wnd.GetSingleProperty("curScoreText") as TextEx;
            // togList is read as an array of GGUIMonoCommonTab and matched by index against the
            // three wood ids below.
            togList = (GGUIMonoCommonTab[])wnd.GetMultipleProperty("togList", typeof(GGUIMonoCommonTab));
            woodId1 = wnd.GetSingleIntProperty("woodId1");
            woodId2 = wnd.GetSingleIntProperty("woodId2");
            woodId3 = wnd.GetSingleIntProperty("woodId3");
            initWoodId = wnd.GetSingleIntProperty("initWoodId");
            dropCount = wnd.GetSingleIntProperty("dropCount");
            collideSfxId = wnd.GetSingleIntProperty("collideSfxId");
            dropTime = wnd.GetSingleFloatProperty("dropTime");

            // Build starts a drop; End asks for confirmation before ending the pole.
            MGUtil.combineBtnClick(btnBuild, _onClickBuild);
            MGUtil.combineBtnClick(btnEnd, _onClickEnd);

            _m_scStepCounter = new ALStepCounter();

            _m_R = HotfixRefdataCoreMgr.instance.mountGeneralCore.game_radius;
            _m_width = HotfixRefdataCoreMgr.instance.mountGeneralCore.cube_width;
            _m_height = HotfixRefdataCoreMgr.instance.mountGeneralCore.cube_height;
            // The anchor is the pivot of the swing; only its x and y come from config, and its z
            // is kept.
            anchor.transform.localPosition = new Vector3(HotfixRefdataCoreMgr.instance.mountGeneralCore.anchor_x, HotfixRefdataCoreMgr.instance.mountGeneralCore.anchor_y, anchor.transform.localPosition.z);

            var rect = pole.GetComponent<RectTransform>().rect;
            rect.height = HotfixRefdataCoreMgr.instance.mountGeneralCore.game_radius;

            // Order matters: togList[i] gets _woodIdList[i].
            List<int> _woodIdList = new List<int>{
                woodId1, woodId2, woodId3
            };

            if(_woodIdList.Count != togList.Length) {
                Debug.LogError("GUIWndMountainMakeTotem页签长度不一致");
                return;
            }


            
            _m_lTabWndList = new List<GUIWndMountainMakeTotemTab>();
            if (null != togList) {
                GGUIMountainMakeTotemWoodTabMono lTabMono = null;
                GUIWndMountainMakeTotemTab _wnd = null;
                for (int i = 0; i < togList.Length; ++i) {
                    // A tab is skipped when its wrapper has no tab component, so _m_lTabWndList
                    // can hold fewer than three entries.
                    lTabMono = new GGUIMountainMakeTotemWoodTabMono(_woodIdList[i], togList[i]);
                    if (null == lTabMono || null == lTabMono.monoTab)
                        continue;

                    _wnd = new GUIWndMountainMakeTotemTab(lTabMono.monoTab, lTabMono.woodId, i);
                    _wnd.setSelected(false, false);
                    // Clicking a tab routes to _onTabSelect, which ignores clicks while a cube is
                    // dropping.
                    _wnd.onClickButton += this._onTabSelect;
                    _m_lTabWndList.Add(_wnd);
                }
            }

            _m_cubeList = new List<KeyValuePair<string, GameObject>>();
            _m_blockList = new List<Block>();
        }
        #endregion

        /// <summary>
        /// Returns the first material with a count above zero, trying initWoodId, then woodId1,
        /// woodId2 and woodId3, or -1 when none has any. For example, with initWoodId empty and
        /// woodId1 at 0 and woodId2 at 3, it returns woodId2.
        /// </summary>
        private int getEnoughWoodId() {
            int _woodId = -1;
            if(NPGCommon.getItemCount(EItemType.MAT, initWoodId, false) > 0){
                _woodId = initWoodId;
            } else if(NPGCommon.getItemCount(EItemType.MAT, woodId1, false) > 0) {
                _woodId = woodId1;
            } else if(NPGCommon.getItemCount(EItemType.MAT, woodId2, false) > 0) {
                _woodId = woodId2;
            } else if(NPGCommon.getItemCount(EItemType.MAT, woodId3, false) > 0) {
                _woodId = woodId3;
            }
            else {
                _woodId = -1;
            }

            return _woodId;
        }

        /// <summary>
        /// After a purchase, selecting the same wood again re-runs _resetCube so a cube appears for
        /// the newly bought material.
        /// </summary>
        private void _onActivityBuyShop(params object[] _objects){
            _selectTab(_m_curSelectWoodId);
        }

        /// <summary>
        /// Selects the tab whose wood id matches. Ignored during a drop. An id with no matching tab
        /// changes nothing.
        /// </summary>
        private void _selectTab(long _m_woodId) {
            if(_m_isDrop) {
                return;
            }

            // -1 means no wood is in stock. _onTabSelect(null) still goes through _resetCube,
            // which returns the hanging cube and creates no new one while the selected wood is
            // short.
            if(_m_woodId == -1) {
                _onTabSelect(null);
                return;
            }
            
            GUIWndMountainMakeTotemTab _lTabWnd = null;
            for(int i = 0; i < _m_lTabWndList.Count; ++i) {
                _lTabWnd = _m_lTabWndList[i];
                if(null == _lTabWnd || null == _lTabWnd.wnd)
                    continue;

                if(_lTabWnd.WoodIdype == _m_woodId) {
                    _onTabSelect(_lTabWnd);
                    break;
                }
            }
        }

        /// <summary>
        /// Moves the selection mark to the given tab, stores its wood id and swaps the hanging cube
        /// for one of that wood.
        /// </summary>
        private void _onTabSelect(GUIWndMountainMakeTotemTab _tabItemWnd) {
            if(_tabItemWnd == null) {
                _resetCube();
                return;
            }
            if(_m_isDrop) {
                return;
            }

            // The old tab is unmarked first so only one tab shows as selected.
            if(null != _m_wSelectTabWnd)
                _m_wSelectTabWnd.setSelected(false, false);

	        _m_wSelectTabWnd = _tabItemWnd;

            if(null != _m_wSelectTabWnd) {
                _m_wSelectTabWnd.setSelected(true, false);

                // The id must be stored before _resetCube, since _createCube reads
                // _m_curSelectWoodId.
                _m_curSelectWoodId = _tabItemWnd.WoodIdype;
                _resetCube();
            }
        }

        /// <summary>
        /// Only the confirm button sends ReqEndMake; its reply is handled in _onRetEndPole.
        /// </summary>
        private void _onClickEnd(GameObject _go) {
            MesMgr.instance.showTwoBtnMes(TextTranslate.instance.getLanguage("#1_mountain_quick_end"), TextTranslate.instance.getLanguage("#1_cancel"), null, TextTranslate.instance.getLanguage("#1_confirm"), () => {
                ModelUtil.mountainComponent.ReqEndMake();
            });
        }

        /// <summary>
        /// Starts a drop. Without stock it queues the buy window; before the round start reply, or
        /// while a cube is already dropping or none is hanging, it does nothing.
        /// </summary>
        private void _onClickBuild(GameObject _go) {
            var _token = new CommonItem();
            _token.itemType = EItemType.MAT;
            _token.itemId = _m_curSelectWoodId;
            if(!NPGCommon.isItemEnough(_token, 1)) {
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(
                    "gui/act/mountain.unity3d",
                    "win_mountain_buy",
                    EALUIWndLayer.TOP_LAYER
                ));
                return;
            }
            // A server start of 0 means the round start reply has not arrived, so the swing time
            // cannot yet be mapped to the server clock.
            if(_m_serverStartTime == 0) {
                return;
            }
            
            if(null != _m_curGo && !_m_isDrop) {
                _m_isDrop = true;
                // The counter is reset and re-armed on every drop: two steps, the tween end and
                // the place reply, then setCubeAction.
                _m_scStepCounter.resetAll();
                _m_scStepCounter.chgTotalStepCount(2);
                _m_scStepCounter.regAllDoneDelegate(setCubeAction);
                Vector3 _toPos = Vector3.zero;
                // Milliseconds since the Unix epoch, the same clock _resetPosition uses for
                // _m_startTime.
                var _ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                long _currentEpochTime = Convert.ToInt64(_ts.TotalMilliseconds);

                // The swing time is sent on the server's clock. With _m_startTime 1,000,000,
                // _m_serverStartTime 1,000,050 and now 1,002,500, the request carries 1,002,550.
                _m_mountainComp.ReqPlacePole(_m_curSelectWoodId, _currentEpochTime-_m_startTime+_m_serverStartTime);

                // Target x is the pole's x at the click, computed from the same time that was sent
                // to the server.
                float x = getCurPositionX(_currentEpochTime);
                // The cube is aimed one height above the current top: with 3 blocks, targetGo.y +
                // 4*_m_height. The actual landing x comes later from the server.
                _toPos = new Vector3(x, targetGo.transform.localPosition.y + (_m_blockList.Count + 1)*_m_height, _m_curGo.transform.localPosition.z);

                // InExpo starts slowly and speeds up. The completion is the tween's half of the
                // two-step join.
                _m_curGo.transform.DOLocalMove(_toPos, dropTime, false).SetEase(Ease.InExpo).onComplete = () => {
                    if(null != _m_scStepCounter)
                        _m_scStepCounter.addDoneStepCount();
                };

            } else {
                return;
            }
        }

        /// <summary>
        /// Discards any existing task first, so showing the window twice never runs two swing
        /// tasks.
        /// </summary>
        private void _initUpdateTask() {
            this._discardUpdateTask();

            _m_ftFrameTask = NPMonoTaskFrameCall.makeFrameTask(_calcPosition);
        }

        private void _discardUpdateTask() {
            if(null != _m_ftFrameTask)
                _m_ftFrameTask.discard();
            _m_ftFrameTask = null;
        }

        /// <summary>
        /// Runs every frame: moves and turns the pole to the current swing phase. The hanging cube
        /// follows the pole only until it is dropped.
        /// </summary>
        private void _calcPosition() {
            float x = 0f;
            float y = 0f;
            float rotation = 0f;

            _getCurCubePosition(out x, out y, out rotation);
            _setPolePosition(x, y);
            _setPoleRotation(rotation);
            // The cube's pivot, its top centre after _createCube, is placed at the pole's world
            // position.
            if (null != _m_curGo && !_m_isDrop) {
                _m_curGo.transform.position = new Vector3(pole.transform.position.x, pole.transform.position.y, pole.transform.position.z);
            }
        }

        /// <summary>
        /// Works out the pole position and z rotation from the time since _m_startTime. The first
        /// half of the period swings left to right and the second half right to left, each eased by
        /// the Bézier.
        /// </summary>
        private void _getCurCubePosition(out float _x, out float _y, out float _rotation) {
            var _ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            long _currentEpochTime = Convert.ToInt64(_ts.TotalMilliseconds);
            // 当前相对时间
            float _relativeTime = (float)(_currentEpochTime - _m_startTime) % _m_T;
            float _curAngle = 0f;
            // 由0-90变90-180
            if (_relativeTime > _m_T/2f) {
                // In the second half, the angle starts at 2*_m_angle so the else branch below
                // mirrors the motion back.
                _relativeTime -= _m_T/2f;
                _curAngle += _m_angle*2;
            }

            // 0到1,从上往下
            float _angleDown = BezierUtils.CalculateCubicBezierPoint(_relativeTime/(_m_T/2f), Vector2.zero, new Vector2(1, 0), new Vector2(0, 1), Vector2.one).y;
            // _curAngle runs 0..2*_m_angle per half. With _m_angle 30, _m_T 2000 and a phase of
            // exactly 1000, t is 1 and _curAngle is 60. That is not below 60, so the else branch
            // gives x = anchor.x + R*sin30 = anchor.x + R/2 and rotation 30.
            _curAngle += _angleDown*2*_m_angle;

            // First half: angle 0 is the left end (x = anchor.x - R*sin(_m_angle)), _m_angle is
            // straight below the anchor, and y is lowest there because of the cosine.
            if (_curAngle < _m_angle*2) {
                _y = anchor.transform.localPosition.y - _m_R * Mathf.Cos((_m_angle-_curAngle)*Mathf.PI/180f);
                _x = anchor.transform.localPosition.x - _m_R * Mathf.Sin((_m_angle-_curAngle) * Mathf.PI/180f);
                _rotation = _curAngle - _m_angle;
            } else {
                // Second half: rebased to 0 so that 0 is the right end and 2*_m_angle is back at
                // the left; rotation runs from +_m_angle to -_m_angle.
                _curAngle -= _m_angle*2;
                _y = anchor.transform.localPosition.y - _m_R * Mathf.Cos((_m_angle-_curAngle)*Mathf.PI/180f);
                _x = anchor.transform.localPosition.x + _m_R * Mathf.Sin((_m_angle-_curAngle) * Mathf.PI/180f);  
                _rotation = _m_angle - _curAngle;                     
            }
        }

        /// <summary>
        /// Starts a new swing round: puts the pole at the left end, stamps _m_startTime, clears the
        /// server start and asks the server for a matching start time.
        /// </summary>
        private void _resetPosition () {
            _m_startY = anchor.transform.localPosition.y - _m_R * Mathf.Cos(_m_angle*Mathf.PI/180f);
            _m_startX = anchor.transform.localPosition.x - _m_R * Mathf.Sin(_m_angle * Mathf.PI/180f);
            var _ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            _m_startTime = Convert.ToInt64(_ts.TotalMilliseconds);
            _m_serverStartTime = 0;
            // Until the reply with this exact client time arrives, _onClickBuild ignores presses.
            _m_mountainComp.ReqRoundStart(_m_startTime);

            _setPolePosition(_m_startX, _m_startY);
        }

        /// <summary>
        /// Sets only x and y in the anchor's space and keeps the pole's own z.
        /// </summary>
        private void _setPolePosition(float _x, float _y) {
            pole.transform.localPosition = new Vector3(_x, _y, pole.transform.localPosition.z);
        }

        /// <summary>
        /// Only the z rotation carries the swing angle from _getCurCubePosition.
        /// </summary>
        private void _setPoleRotation(float _rotation) {
            Quaternion _quaternion = pole.transform.rotation;
            pole.transform.rotation = Quaternion.Euler(_quaternion.x, _quaternion.y, _rotation);
        }

        /// <summary>
        /// Pops a cube of the selected wood from the cache and hangs it. Nothing happens when the
        /// material is short or has no wood config entry.
        /// </summary>
        private void _createCube() {
            var _token = new CommonItem();
            _token.itemType = EItemType.MAT;
            _token.itemId = _m_curSelectWoodId;
            if(!NPGCommon.isItemEnough(_token, 1)) {
                return;
            }

            var _makeWoodRef = HotfixRefdataCoreMgr.instance.mountWoodCore.getRef(_m_curSelectWoodId);
            if(null == _makeWoodRef) {
                return;
            }

            CommonAssetPathInfo _path = _makeWoodRef.prefab_name;

            // The cube arrives through a callback. Until then _m_curGo stays null, and
            // _onClickBuild ignores presses.
            GoCacheMgr.popItem(_path, (_key, _cube) => {
                if(null == _cube) {
                    Debug.LogError("cube加载失败 " + _key);
                    return;
                }

                _cube.transform.SetParent(floor.transform);
                _cube.gameObject.SetActive(true);
                _cube.transform.localScale = Vector3.one;
                _cube.transform.localRotation = Quaternion.identity;
                // Moving the pivot to the top centre lets the cube hang from the pole tip and
                // makes drop targets refer to the cube's top edge.
                _setCurCubePivot(_cube, new Vector2(0.5f, 1.0f));
                _m_curGo = _cube;
                _m_cueCubeKey = _key;

                // Tracked with its key so hide, discard and reset can push it back to the right
                // pool.
                _m_cubeList.Add(new KeyValuePair<string, GameObject>(_key, _cube));

                // Positions the new cube at once instead of waiting for the next frame.
                _calcPosition();
            });


        }

        /// <summary>
        /// Returns the hanging cube to the cache, if it is still tracked under its key, then
        /// creates a fresh one for the selected wood. Cubes already landed stay in _m_cubeList.
        /// </summary>
        public void _resetCube() {

            if(null != _m_curGo && !string.IsNullOrEmpty(_m_cueCubeKey)){
                for(int i = 0; i < _m_cubeList.Count; i++) {
                    if(_m_cubeList[i].Key == _m_cueCubeKey) {
                        if(_m_cubeList[i].Value == _m_curGo) {
                            GoCacheMgr.pushBackItem(_m_cubeList[i].Key, _m_cubeList[i].Value);
                            _m_cubeList.RemoveAt(i);
                            _m_curGo = null;
                            _m_cueCubeKey = null;
                            break;
                        }
                    }
                }
            }

            // Runs even when no cube was hanging, which is how a tab change or a finished drop
            // gets its next cube.
            _createCube();
        }

        /// <summary>
        /// Starts a new pole after the reward window: reloads blocks from the component, returns
        /// every cube, re-reads difficulty, restarts the round and resets scroll and landing range.
        /// </summary>
        private void _resetGame() {
            _m_blockList.Clear();
            _m_mountainComp.AddRangeBlock(_m_blockList);

            _m_cubeList.ForEach((_pair)=>{
                GoCacheMgr.pushBackItem(_pair.Key, _pair.Value);
            });
            _m_cubeList.Clear();

            
            MountPoleLengthExtraScoreRefObj _info = getAngleSetting();
            if (_info != null) {
                _m_angle = _info.angle;
                _m_T = _info.game_cycle_time;
            }

            _m_curGo = null;
            _m_cueCubeKey = null;
            _resetPosition();
            _createCube();
            // The floor and background scroll are set back to 0; _initCubeList computes the same
            // values when the window is shown.
            floor.transform.localPosition = new Vector3(floor.transform.localPosition.x, 0, floor.transform.localPosition.z);
            bgMoveGo.transform.localPosition = new Vector3(bgMoveGo.transform.localPosition.x, 0, bgMoveGo.transform.localPosition.z);

            _m_lastVertexLeft = -HotfixRefdataCoreMgr.instance.mountGeneralCore.init_target_width / 2;
            _m_lastVertexRight = HotfixRefdataCoreMgr.instance.mountGeneralCore.init_target_width / 2;
        }

        /// <summary>
        /// Returns the row with the largest pole_length not above the current block count, or null
        /// if every row is longer. With rows 0, 10 and 20 and 14 blocks, the sort gives 20, 10, 0
        /// and the loop picks 10.
        /// </summary>
        private MountPoleLengthExtraScoreRefObj getAngleSetting(){
            int _length = 0;
            MountPoleLengthExtraScoreRefObj _info = null;

            if(_m_blockList != null) {
                _length = _m_blockList.Count;
            }
            
            var _list = new List<MountPoleLengthExtraScoreRefObj>();
            _list.AddRange(HotfixRefdataCoreMgr.instance.mountPoleLengthExtraScoreCore.refList);

            // The descending sort is what makes the first match the highest qualifying threshold.
            _list.Sort(sortPoleLength);
            for(int i = 0; i < _list.Count; i++) {
                if(_list[i].pole_length <= _length) {
                    _info = _list[i];
                    break;
                }
            }

            return _info;
        }

        /// <summary>
        /// Shows the badge of the highest grade whose score threshold is not above the total. With
        /// thresholds 100, 300 and 600 and a total of 450, it picks the 300 row; below every
        /// threshold, no badge is shown.
        /// </summary>
        public void _setCurGrade(long _totalScore){
            var _list = new List<MountPoleGradeRefObj>();
            _list.AddRange(HotfixRefdataCoreMgr.instance.mountPoleGradeCore.refList);

            _list.Sort(sortPoleScore);
            EMountPloeGrade _grade = EMountPloeGrade.NONE;
            for(int i = 0; i < _list.Count; i++) {
                if(_list[i].score <= _totalScore) {
                    _grade = _list[i].grade;
                    break;
                }
            }

            ALUGUICommon.setGameObjEnable(BGo, EMountPloeGrade.B == _grade);
            ALUGUICommon.setGameObjEnable(AGo, EMountPloeGrade.A == _grade);
            ALUGUICommon.setGameObjEnable(SGo, EMountPloeGrade.S == _grade);
            ALUGUICommon.setGameObjEnable(SSGo, EMountPloeGrade.SS == _grade);
            ALUGUICommon.setGameObjEnable(SSSGo, EMountPloeGrade.SSS == _grade);
        }


        /// <summary>
        /// Changes the pivot without moving the rect on screen: the position is shifted by the
        /// pivot change times the rect size.
        /// </summary>
        private void _setCurCubePivot(GameObject _go, Vector2 _pivot) {
            if(null == _go) {
                return;
            }

            RectTransform _rectTransform = _go.GetComponent<RectTransform> ();

            if(null == _rectTransform) {
                return;
            }

            Vector2 _rectSize = _rectTransform.rect.size;
		    Vector2 _deltaPivot = _rectTransform.pivot - _pivot;	
            // With size 100x40 and the pivot going from (0.5,0.5) to (0.5,1), the delta is
            // (0,-0.5), so the position drops by (0,-20) and rises 20 after the subtraction, which
            // is exactly where the top edge was.
            Vector3 _deltaPosition = new Vector3 (_deltaPivot.x * _rectSize.x, _deltaPivot.y * _rectSize.y);
            _rectTransform.pivot = _pivot;	
            _rectTransform.localPosition -= _deltaPosition;	
        }

        /// <summary>
        /// Same swing formula as _getCurCubePosition, for a given time and x only, so the drop
        /// target matches where the pole was at the click.
        /// </summary>
        private float getCurPositionX(long curTime) {
            // 当前相对时间
            float _relativeTime = (float)(curTime - _m_startTime) % _m_T;
            float _curAngle = 0f;
            float x = 0f;
            // 由0-90变90-180
            if (_relativeTime > _m_T/2f) {
                _relativeTime -= _m_T/2f;
                _curAngle += _m_angle*2;
            }

            // 0到1,从上往下
            float _angleDown = BezierUtils.CalculateCubicBezierPoint(_relativeTime/(_m_T/2f), Vector2.zero, new Vector2(1, 0), new Vector2(0, 1), Vector2.one).y;
            _curAngle += _angleDown*2*_m_angle;

            if (_curAngle < _m_angle*2) {
                x = anchor.transform.localPosition.x - _m_R * Mathf.Sin((_m_angle-_curAngle) * Mathf.PI/180f);
            } else {
                _curAngle -= _m_angle*2;
                x = anchor.transform.localPosition.x + _m_R * Mathf.Sin((_m_angle-_curAngle) * Mathf.PI/180f);                       
            }

            return x;
        }

        /// <summary>
        /// Reversed comparison: sorts by pole_length descending.
        /// </summary>
        private int sortPoleLength(MountPoleLengthExtraScoreRefObj _aObj, MountPoleLengthExtraScoreRefObj _bObj) {
            var aObj = _aObj;
            return _bObj.pole_length.CompareTo(aObj.pole_length);
        }

        /// <summary>
        /// Reversed comparison: sorts by score descending.
        /// </summary>
        private int sortPoleScore(MountPoleGradeRefObj _aObj, MountPoleGradeRefObj _bObj) {
            var aObj = _aObj;
            return _bObj.score.CompareTo(aObj.score);
        }


        /// <summary>
        /// Rebuilds the cubes for blocks already on the pole, without animation, and scrolls floor
        /// and background to match the stack height.
        /// </summary>
        private void _initCubeList() {
            if(null == _m_blockList) {
                return;
            }

            MountWoodRefObj _woodRef = null;
            CommonAssetPathInfo _path = null;
            for(int i = 0; i < _m_blockList.Count; i++) {
                _woodRef = HotfixRefdataCoreMgr.instance.mountWoodCore.getRef(_m_blockList[i].material_Id);
                if(null != _woodRef){
                    _path = _woodRef.prefab_name;
                    // The index is captured per iteration so each async callback places its own
                    // block.
                    int _index = i;

                    GoCacheMgr.popItem(_path, (_key, _cube) => {
                        if(null == _cube) {
                            Debug.LogError("cube加载失败 " + _key);
                            return;
                        }
                        // Each callback sets the landing range to its block's offset ± half a
                        // width, so once all have run the range follows whichever block's callback
                        // ran last.
                        _m_lastVertexLeft = _m_blockList[_index].offset - _m_width/2;
                        _m_lastVertexRight = _m_blockList[_index].offset + _m_width/2;
                        // 初始化时数量较多，不用动画
                        float _y = targetGo.transform.localPosition.y + (_index + 1) * _m_height;
                        _cube.transform.SetParent(floor.transform);
                        _cube.gameObject.SetActive(true);
                        _cube.transform.localScale = Vector3.one;
                        _cube.transform.localRotation = Quaternion.identity;
                        _setCurCubePivot(_cube, new Vector2(0.5f, 1.0f));
                        _cube.transform.localPosition = new Vector3(_m_blockList[_index].offset, _y, floor.transform.localPosition.z);
                        _m_cubeList.Add(new KeyValuePair<string, GameObject>(_key, _cube));
                    });
                }
            }

            floor.transform.localPosition = new Vector3(floor.transform.localPosition.x, 0, floor.transform.localPosition.z);
            // From dropCount on, the floor is lowered one height per block past dropCount - 1:
            // dropCount 5 with 7 blocks gives a shift of 3 heights, matching the per-landing moves
            // in setCubeAction.
            if(_m_blockList.Count >= dropCount) {
                floor.transform.localPosition = new Vector3(floor.transform.localPosition.x, floor.transform.localPosition.y - _m_height * (_m_blockList.Count - dropCount + 1), floor.transform.localPosition.z);
            }

            bgMoveGo.transform.localPosition = new Vector3(bgMoveGo.transform.localPosition.x, 0, bgMoveGo.transform.localPosition.z);
            if(_m_blockList.Count >= dropCount) {
                bgMoveGo.transform.localPosition = new Vector3(bgMoveGo.transform.localPosition.x, bgMoveGo.transform.localPosition.y - _m_height * (_m_blockList.Count - dropCount + 1), bgMoveGo.transform.localPosition.z);
            }
        }


        #region 消息
        /// <summary>
        /// Handler for the block list pushed after a placement. It refreshes the list, the count
        /// and score labels, the grade badge and the End button, but not the cube objects.
        /// </summary>
        private void _onBlockUpdate(params object[] _args) {
            if(_m_blockList == null) {
                _m_blockList = new List<Block>();
            }
            _m_blockList.Clear();
            _m_mountainComp.AddRangeBlock(_m_blockList);

            ALUGUICommon.setLabelTxt(txtLen, _m_blockList.Count + "/" + HotfixRefdataCoreMgr.instance.mountGeneralCore.pole_length_limit);

            int score = 0;
            for(int i = 0; i < _m_blockList.Count; i++) {
                score += _m_blockList[i].score;
            }

            _setCurGrade(score);
            ALUGUICommon.setLabelTxt(txtSocre, TextTranslate.instance.getLanguage("#1_mountain_tokens", score));

            ALUGUICommon.setGameObjEnable(btnEnd, _m_blockList.Count > 0);

        }

        /// <summary>
        /// Accepts the server start only when the reply echoes the current client start, so a late
        /// reply from an earlier round is ignored.
        /// </summary>
        private void _onRetRoundStart(params object[] _args) {
            if(_args == null) {
                return;
            }

            GS2GC_200_007_RetRoundStart _msg = _args[0] as GS2GC_200_007_RetRoundStart;
            if(_m_startTime == _msg.getClientStartTimeMs()) {
                _m_serverStartTime = _msg.getServerStartTimeMs();
            }

        }

        /// <summary>
        /// Reply to the end request: queues the reward window for the finished pole, whose callback
        /// runs _resetGame.
        /// </summary>
        private void _onRetEndPole(params object[] _args) {
            if(_args == null) {
                return;
            }

            GS2GC_200_009_RetFinishPole _msg = _args[0] as GS2GC_200_009_RetFinishPole;
            if(_msg == null) {
                return;
            }

            Action _sAction = () => {
                _resetGame();
            };

            if(_msg.getFinishData() == null) {
                return;
            }

            var _mineTabList = HotfixRefdataCoreMgr.instance.mountPoleGradeCore.getRef((long)_msg.getFinishData().getLevel());
            if(null == _mineTabList) {
                return;
            }

            // The items are added in a fixed order (icon, score, description, grade name, empty
            // string, callback); reordering changes what each slot holds.
            List<object> lObjList = new List<object>();
            lObjList.Add(NPGCommon.getItemIcon(_mineTabList.pole));
            lObjList.Add(_msg.getFinishData().getScore());
            lObjList.Add(TextTranslate.instance.getLanguage("#1_activity_mountain_reward_desc", _msg.getCurSectionNum(), _msg.getFinishData().getBonusScore()));
            lObjList.Add(_mineTabList.name);
            lObjList.Add("");
            lObjList.Add(_sAction);
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(
                "gui/act/common.unity3d",
                "win_get_activity_reward_score_grade",
                EALUIWndLayer.TOP_LAYER, lObjList
            ));
        }

        /// <summary>
        /// Stores the place verdict and completes the server half of the two-step join started in
        /// _onClickBuild.
        /// </summary>
        private void _onRetPlacePole(params object[] _args) {
            if(_args == null) {
                return;
            }

            GS2GC_200_002_RetPlacePole _msg = _args[0] as GS2GC_200_002_RetPlacePole;
            _m_placeResult = _msg;

            if(null != _m_scStepCounter)
                _m_scStepCounter.addDoneStepCount();
        }
        #endregion

        /// <summary>
        /// Replaces any playing effect with a new one on _sfxParent. The object is kept only once
        /// the sfx manager's callback provides it; a non-positive id or a null parent just clears
        /// the old effect.
        /// </summary>
        private void _showSfxObj(long _sfxId, Transform _sfxParent, Action _doneAction = null) {
            if (_m_sfxObj != null) {
                _m_sfxObj.discard();
            }
            _m_sfxObj = null;

            if (_sfxId > 0 && null!= _sfxParent) {
                UISfxMgr.instance.playUISfx(_sfxId, _sfxParent, (_uiSfxObj) => {
                    if (null == _uiSfxObj) {
                        return;
                    }
                    _m_sfxObj = _uiSfxObj;
                },_doneAction);
            }
        }

        /// <summary>
        /// Hides every tip, then shows the score tip "+score" and the tip for the given rating. A
        /// rating outside the four cases shows only the score.
        /// </summary>
        private void _showGradeTip(EMountAlignGrade _mountAlignGrade, int _score) {
            ALUGUICommon.setGameObjEnable(NONETip, false);
            ALUGUICommon.setGameObjEnable(GOODTip, false);
            ALUGUICommon.setGameObjEnable(GREATTip, false);
            ALUGUICommon.setGameObjEnable(PERFECTTip, false);
            ALUGUICommon.setGameObjEnable(curScoreTip, false);

            ALUGUICommon.setGameObjEnable(curScoreTip, true);
            ALUGUICommon.setLabelTxt(curScoreText, "+" + _score);

            switch(_mountAlignGrade) {
                case EMountAlignGrade.NONE:
                    ALUGUICommon.setGameObjEnable(NONETip, true);
                    break;
                case EMountAlignGrade.GOOD:
                    ALUGUICommon.setGameObjEnable(GOODTip, true);
                    break;
                case EMountAlignGrade.GREAT:
                    ALUGUICommon.setGameObjEnable(GREATTip, true);
                    break;
                case EMountAlignGrade.PERFECT:
                    ALUGUICommon.setGameObjEnable(PERFECTTip, true);
                    break;
            }
        }

        /// <summary>
        /// Runs once both the drop tween and the place reply are done. It compares the server
        /// offset with the last landing range: inside the range it lands, in the half-width band
        /// just outside either edge it tips over, and otherwise it slides to the bottom.
        /// </summary>
        public void setCubeAction() {
            if(null == _m_placeResult) {
                return;
            }
            // The edges are exclusive. With a range of -50..50, offset 30 lands and the new range
            // becomes -20..80 for a width of 100.
            if (_m_placeResult.getOffset() > _m_lastVertexLeft && _m_placeResult.getOffset() < _m_lastVertexRight) {
                _m_lastVertexLeft = _m_placeResult.getOffset() - _m_width/2;
                _m_lastVertexRight = _m_placeResult.getOffset() + _m_width/2;

                // The effect is attached to the cube before _m_curGo is cleared below.
                _showSfxObj(collideSfxId, _m_curGo.transform);

                // Moved last among the floor's children so it draws over the blocks below it.
                if(null != _m_curGo && null != _m_curGo.transform)
                    _m_curGo.transform.SetAsLastSibling();
                _m_curGo = null;
                _m_cueCubeKey = null;
                _m_isDrop = false;
                
                // With stock left the same wood is reloaded; otherwise the first stocked wood is
                // selected, or, with none, no new cube appears.
                if(NPGCommon.getItemCount(EItemType.MAT, _m_curSelectWoodId, false) > 0){
                    _resetCube();
                }else{
                    int _woodId = getEnoughWoodId();
                    _selectTab(_woodId);
                }

                // 小木桩准备掉下去
                if(_m_blockList.Count >= dropCount) {            
                    // Moves the floor one height lower per landing, matching the static offset
                    // that _initCubeList computes from the count.
                    floor.transform.DOLocalMoveY(floor.transform.localPosition.y - _m_height, 0.5f);
                    if(null != bgMoveGo) {
                        bgMoveGo.transform.DOLocalMoveY(bgMoveGo.transform.localPosition.y - _m_height, 0.5f);
                    }
                }
                // Rating and added score for this drop come from the stored reply.
                _showGradeTip(_m_placeResult.getGrade(), _m_placeResult.getAddScore());
                // Difficulty is re-read after each landing. When it changes, a tip is shown and
                // the swing restarts, which also requires a new round start reply before the next
                // drop.
                MountPoleLengthExtraScoreRefObj _info = getAngleSetting();
                if(_m_angle != _info.angle || _m_T != _info.game_cycle_time) {
                    _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_mountain_difficult_ascension");
                    _m_angle = _info.angle;
                    _m_T = _info.game_cycle_time;
                    _resetPosition();
                }

                // A finished pole queues the reward window with the same slots as in
                // _onRetEndPole; _resetGame runs from its callback.
                if(_m_placeResult.getIsFinished()) {
                    Action _sAction = () => {
                        _resetGame();
                    };
                    if(_m_placeResult.getFinishData() == null) {
                        return;
                    }

                    var _mineTabList = HotfixRefdataCoreMgr.instance.mountPoleGradeCore.getRef(_m_placeResult.getFinishData().getLevel());
                    if(null == _mineTabList) {
                        return;
                    }

                    List<object> lObjList = new List<object>();
                    lObjList.Add(NPGCommon.getItemIcon(_mineTabList.pole));
                    lObjList.Add(_m_placeResult.getFinishData().getScore());
                    lObjList.Add(TextTranslate.instance.getLanguage("#1_activity_mountain_reward_desc", _m_placeResult.getCurSectionNum(), _m_placeResult.getFinishData().getBonusScore()));
                    lObjList.Add(_mineTabList.name);
                    lObjList.Add("");
                    lObjList.Add(_sAction);
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(
                        "gui/act/common.unity3d",
                        "win_get_activity_reward_score_grade",
                        EALUIWndLayer.TOP_LAYER, lObjList
                    ));
                    return;
                }

            } else {               
                // Tips only when more than the hanging cube is tracked, i.e. when something is
                // below it, and the offset lies within half a width outside an edge. An offset
                // exactly on an edge misses.
                if(_m_cubeList.Count != 1 && ((_m_placeResult.getOffset() < _m_lastVertexLeft && _m_placeResult.getOffset() > _m_lastVertexLeft - _m_width/2)
                    || (_m_placeResult.getOffset() > _m_lastVertexRight && _m_placeResult.getOffset() < _m_lastVertexRight + _m_width/2))) {
                    float rotation = 0;
                    Vector2 pivot = Vector2.zero;
                    // The pivot goes onto the supporting edge. With width 100, left -50 and offset
                    // -80, the cube spans -130..-30 and the pivot x is (-50+80+50)/100 = 0.8;
                    // rotating by 90 tips it over that edge.
                    if (_m_placeResult.getOffset() < _m_lastVertexLeft) {
                        pivot = new Vector2((_m_lastVertexLeft - _m_placeResult.getOffset() + _m_width/2) / _m_width, 0);
                        rotation = 90;
                    } else {
                        // Right side, mirrored: right 50 and offset 80 give (50-30)/100 = 0.2,
                        // rotated by -90.
                        pivot = new Vector2((_m_lastVertexRight - (_m_placeResult.getOffset() - _m_width/2)) / _m_width, 0);
                        rotation = -90;
                    }

                    // Pivot y is 0, so the cube turns about its bottom edge at the support point.
                    _setCurCubePivot(_m_curGo, pivot);
                    _m_curGo.transform.DOLocalRotate(new Vector3(0, 0, rotation), 0.3f).SetEase(Ease.InCubic).onComplete = () => {
                        // 歪了差多少
                        float distance = 0f;
                        // 尽量让掉落的cube的中心点 = bottomGo.y - width/2
                        if(pivot.x < 0.5f) {
                            // Either branch lowers by width times the shorter side of the pivot:
                            // pivots 0.2 and 0.8 both give bottomGo.y - 20 for width 100.
                            distance = bottomGo.transform.localPosition.y - _m_width*pivot.x;
                        } else {
                            distance = bottomGo.transform.localPosition.y - _m_width*(1-pivot.x);
                        }                        
                        // The cube is cleared, the next cube prepared and the finish check run
                        // only after the fall, so no new drop starts mid-animation.
                        _m_curGo.transform.DOLocalMoveY(distance, 0.5f).onComplete = () => {
                            _m_curGo = null;
                            _m_cueCubeKey = null;
                            _m_isDrop = false;

                            if(NPGCommon.getItemCount(EItemType.MAT, _m_curSelectWoodId, false) > 0){
                                _resetCube();
                            }else{
                                _selectTab(getEnoughWoodId());
                            }

                            // A finished pole queues the same reward window, after the fall.
                            if(_m_placeResult.getIsFinished()) {
                                Action _sAction = () => {
                                    _resetGame();
                                };

                                if(_m_placeResult.getFinishData() == null) {
                                    return;
                                }

                                var _mineTabList = HotfixRefdataCoreMgr.instance.mountPoleGradeCore.getRef(_m_placeResult.getFinishData().getLevel());
                                if(null == _mineTabList) {
                                    return;
                                }

                                List<object> lObjList = new List<object>();
                                lObjList.Add(NPGCommon.getItemIcon(_mineTabList.pole));
                                lObjList.Add(_m_placeResult.getFinishData().getScore());
                                lObjList.Add(TextTranslate.instance.getLanguage("#1_activity_mountain_reward_desc", _m_placeResult.getCurSectionNum(), _m_placeResult.getFinishData().getBonusScore()));
                                lObjList.Add(_mineTabList.name);
                                lObjList.Add("");
                                lObjList.Add(_sAction);
                                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(
                                    "gui/act/common.unity3d",
                                    "win_get_activity_reward_score_grade",
                                    EALUIWndLayer.TOP_LAYER, lObjList
                                ));
                            }
                                
                        };
                    };
                    return;
                }

                // 考虑放久了时间差
                Vector3 position = new Vector3(_m_placeResult.getOffset(), bottomGo.transform.localPosition.y, _m_curGo.transform.localPosition.z);
                // Misses outside the tipping band, and any miss while no other cube is tracked,
                // slide quickly to the server offset at bottomGo's height.
                _m_curGo.transform.DOLocalMove(position, 0.1f).SetEase(Ease.Linear).onComplete = () => {
                    _m_curGo = null;
                    _m_cueCubeKey = null;
                    _m_isDrop = false;

                    // Same next-cube choice as after a landing: same wood if in stock, else the
                    // first stocked one.
                    if(NPGCommon.getItemCount(EItemType.MAT, _m_curSelectWoodId, false) > 0){
                        _resetCube();
                    }else{
                        _selectTab(getEnoughWoodId());
                    }

                    // Finish is checked only after the slide completes, so the reward window and
                    // its _resetGame callback follow the cube's move.
                    if(_m_placeResult.getIsFinished()) {
                        Action _sAction = () => {
                            _resetGame();
                        };
                        if(_m_placeResult.getFinishData() == null) {
                            return;
                        }

                        var _mineTabList = HotfixRefdataCoreMgr.instance.mountPoleGradeCore.getRef(_m_placeResult.getFinishData().getLevel());
                        if(null == _mineTabList) {
                            return;
                        }

                        List<object> lObjList = new List<object>();
                        lObjList.Add(NPGCommon.getItemIcon(_mineTabList.pole));
                        lObjList.Add(_m_placeResult.getFinishData().getScore());
                        lObjList.Add(TextTranslate.instance.getLanguage("#1_activity_mountain_reward_desc", _m_placeResult.getCurSectionNum(), _m_placeResult.getFinishData().getBonusScore()));
                        lObjList.Add(_mineTabList.name);
                        lObjList.Add("");
                        lObjList.Add(_sAction);
                        NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(
                            "gui/act/common.unity3d",
                            "win_get_activity_reward_score_grade",
                            EALUIWndLayer.TOP_LAYER, lObjList
                        ));
                    }
                };
            }
        }
    }
}
