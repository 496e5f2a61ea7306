/*
 * Drives the crystal puzzle map page: it lays out pooled cube items from the map reference data
 * and mirrors the puzzle component's state into buttons and labels, including opened cubes,
 * received lines, buffs, treasure boxes, free dice and potion counts. It also plays the effect
 * chains that follow single and ten roll replies. Showing the page registers message handlers,
 * starts the box countdown task, redraws everything and asks the server for puzzle data; hiding
 * unregisters the same handlers and returns cubes to the pool. Widgets and tuning values are bound
 * by name in _onWndInitDoneMG, which must run before the first show. _m_lOpSerialize changes on
 * every show and hide, so delayed callbacks from an earlier visit see a mismatch and stop;
 * _m_hasClickRoll blocks a second roll until a reply arrives, and goAllMask blocks input while
 * effects play.
 */
namespace FENTEDOR.Hotfix {
	using System;
	using System.Collections.Generic;
	using ALPackage;
	using global::Hotfix.GS2GC.p204_PuzzleDiamondOp;
	using global::Hotfix.HotfixCommon;
	using global::Hotfix.HotfixEnum;
    using FENTEDOR.CustomUI;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

	public class GUIWndCrystalPuzzleCrystalPage : NPGGUIPrefabSubWndCustom {   
        public GameObject            btnBox                      = default;
        public GameObject            btnBuffGod                  = default;
        public GameObject            btnBuffLuck                 = default;
        public GameObject            btnBuffSelect               = default;
        public RectTransform         mapParent                   = default;//地图层级
        public GameObject            btnOne                      = default;//单抽按钮
        public GameObject            btnTen                      = default;//十连按钮
        public GameObject            btnPre                      = default;//奖励按钮
        public TextEx                txtBoxTime                  = default;//宝箱倒计时
        public TextEx                txtBoxCount                 = default;//宝箱数量
        public GameObject            goBoxShow                   = default;//是否显示宝箱领取特效
        public TextEx                txtOneRollCount             = default;//单抽数字显示
        public TextEx                txtTenRollCount             = default;//十连数字显示
        public Image                 imgOneRoll                  = default;//单抽按钮
        public Image                 imgTenRoll                  = default;//十连按钮
	    public GUIMonoRawImage       bgImg                       = default;//背景
        public GameObject            goResetShow                 = default;//重置预览
        public GameObject            btnResetHero                = default;//重置
        public TextEx                txtTenDesc                  = default;//十连文本
        public RectTransform         sfxResetMapParent           = default;//重置地图特效层
	    public RectTransform         sfxLineOpenParent           = default;//线开启特效层
	    public GameObject            goAllMask                   = default;//操作期间遮罩
	    public RectTransform         sfxCubeSelectParent         = default;//方块选中展示特效层
	    public GameObject            btnTreasurePreview          = default;//寻宝地图预览
	    public Image                 imgRewardPreview            = default;//寻宝地图奖励icon
	    public GameObject            btnMapCleanReward           = default;//地图清空采集宝箱
	    public GUIMonoSkin           prefabCubeItem              = default;//方块item
        public RectTransform         sfxEventMoveParent          = default;//buff按钮购买大奖品池刷新时移动的特效父节点
        public RectTransform         sfxDoneMoveParent           = default;//buff按钮购买大奖品池刷新时移动的特效父节点
	    /// <summary>
	    /// One skin per line reward; each non-null entry is wrapped in a
	    /// GUIWndCrystalPuzzleLineItem during init, so _m_lineItemList follows this array's order
	    /// with null entries skipped.
	    /// </summary>
	    public GUIMonoSkin[] goLineReward;
	    public GameObject[] mapCleanHide;//地图清空被隐藏的ui
	    public GameObject[] mapCleanShow;//地图清空被显示的ui
	    public GameObject[] goCanReceiveMapReward;//可领取地图奖励
	    /// <summary>
	    /// Besides the first-open effect, the start guards of the first-open, repeat-open and
	    /// select effect methods all test this id, so a value of zero or less makes all three call
	    /// their done action at once.
	    /// </summary>
	    public int sfxCubeOpenId;//方块开启特效
	    public int sfxResetMapId;//重置大地图特效
	    public int sfxCubeSelectId;//方块选中特效
	    public int sfxCubeRepeatOpenId;//方块重复翻开特效
        public int sfxEventFlash;//购买大奖品池刷新特效 闪光
        public int sfxEventMove;//购买大奖品池刷新特效 移动
        public int sfxDoneFlash;//任务完成闪光
        public int sfxDoneMove;//任务完成移动
        public int audioMapDoneid;//地图全部打开时音效
	    /// <summary>
	    /// Stagger between flying select effects: the n-th cube found (counting from zero) starts n
	    /// times this value after the roll reply.
	    /// </summary>
	    public float selectSfxDelayTime;//下次选中cube飞行间隔时间
	    public float selectSfxMoveTime;//选中的cube飞行时间
	    /// <summary>
	    /// Half-width of the random horizontal band for the flight path's middle point: with start
	    /// x 0, end x 200 and deviation 50, the midpoint x is drawn from 50 to 150 while its y is
	    /// the plain average.
	    /// </summary>
	    public float localPosDeviation;//飞行轨迹偏移量
	    /// <summary>
	    /// Used as the flight duration range of each select effect, drawn between this value and
	    /// twice it; 0.5 gives a flight of 0.5 to 1 second.
	    /// </summary>
	    public float speedAddition;//运动速度增益
        /// <summary>
        /// Duration of the buff event effect's move from the parent origin to the buff or box
        /// button.
        /// </summary>
        public float eventSfxMoveTime;//奖品池特效飞行时间
        /// <summary>
        /// Duration of the map-done effect's move from btnPre toward
        /// sfxDoneMoveParent.localPosition.
        /// </summary>
        public float doneSfxMoveTime;//任务完成特效飞行时间
		

		#region instance
		/// <summary>
		/// Only forwards asset path, object name and parent to the base; widgets, lists and the
		/// cube cache are created later in _onWndInitDoneMG.
		/// </summary>
		public GUIWndCrystalPuzzleCrystalPage(string _monoAssetPath, string _monoObjName, Transform _parent)
			: base(_monoAssetPath, _monoObjName, _parent) {
            
		}	
		#endregion //instance
	    
        #region AssetEvent
	    /// <summary>
	    /// The order matters: the serial bump invalidates callbacks captured before this show, and
	    /// the cube map is rebuilt before _refreshAll because the cube and line refreshes read the
	    /// items it creates.
	    /// </summary>
	    protected override void _onShowWndMG()
	    {
	        ++_m_lOpSerialize;
	        _initCubeMap();
            ALMsgSys.RegisterMsg((int)EASSArg.OnUpdateOpenCubeCrystalPuzzleMapInfo,_onOpenCubeUpdate);
            ALMsgSys.RegisterMsg((int)EASSArg.OnUpdateHadGetRewardBuffCrystalPuzzleMapInfo,_onBuffUpdate);
            ALMsgSys.RegisterMsg((int)EASSArg.OnUpdateTreasureBoxCrystalPuzzleMapInfo,_onBoxUpdate);
            ALMsgSys.RegisterMsg((int)EASSArg.OnUpdateHadGetRewardLineCrystalPuzzleMapInfo, _onLineUpdate);
            ALMsgSys.RegisterMsg((int)EASSArg.OnUpdateFreeDiceCrystalPuzzleMapInfo, _onFreeUpdate);
            ALMsgSys.RegisterMsg((int)EASSArg.OnResetMapCrystalPuzzleMapInfo, _onResetMap);
            ALMsgSys.RegisterMsg((int)EASSArg.OnChooseBuffCrystalPuzzleMapInfo, _onBuffChoose);
            ALMsgSys.RegisterMsg((int)EASSArg.OnGetFreeTimeDoneCrystalPuzzleMapInfo, _onFreeTimeDone);
            ALMsgSys.RegisterMsg((int)EASSArg.OnSfxLineShow, _onSfxLineShow);
            ALMsgSys.RegisterMsg((int)EASSArg.OnAllOpenMapCrystalPuzzleMapInfo, _onMapAllOpen);
            ALMsgSys.RegisterMsg((int)EASSArg.OnMapAllOpenRewardReceive, _onRetReceiveMapAllOpen);
            ALMsgSys.RegisterMsg((int)EASSArg.OnRetragchEventBuffCrystalPuzzleMapInfo, _onSfxEventShow);
            ALMsgSys.RegisterMsg((int)EASSArg.OnActivityInit, _onActivityInit);
            ALMsgSys.RegisterMsg((int)EASSArg.On_GS2GC_204_103_RetRolTen, _onRollTen);
            ALMsgSys.RegisterMsg((int)EASSArg.On_GS2GC_204_102_RetRollOne, _onRollOne);
			WinMsg.RegisterMsg(WinMsgType.WMSG_ITEM_NUM_CHANGE, _onBagItemChg);
			WinMsg.RegisterMsg(WinMsgType.WMSG_ADD_ITEM_NOTIFY, _onBagItemChg);
			WinMsg.RegisterMsg(WinMsgType.WMSG_DEL_ITEM_NOTIFY, _onBagItemChg);
			ALUGUICommon.setGameObjEnable(goAllMask,false);
	        // Restarts the per-frame box countdown; it is discarded again on hide so no label
	        // updates run while hidden.
	        _initUpdateTask();
	        _refreshAll();

	        // Line items were shown once at creation and hidden by _onHideWnd, so every later show
	        // turns them back on here.
	        if (null != _m_lineItemList)
	        {
	            foreach (var tmpItem in _m_lineItemList)
	            {
	                if (null == tmpItem)
	                {
	                    continue;
	                }
	                tmpItem.showWnd();
	            }
	        }
	        
            //进入活动时请求活动所有方块
	        ModelUtil.crystalPuzzleComponent.ReqEnterPuzzle();
	        // Cleared so a request still pending from an earlier visit cannot keep both roll
	        // buttons blocked on this one.
	        _m_hasClickRoll = false;
        }
		/// <summary>
		/// Mirrors _onShowWndMG: the serial bump makes every pending delayed callback return early,
		/// and the same handler set is unregistered so no refresh touches a hidden page.
		/// </summary>
		protected override void _onHideWnd()
	    {
	        ++_m_lOpSerialize;
            ALMsgSys.UnregisterMsg((int)EASSArg.OnUpdateOpenCubeCrystalPuzzleMapInfo,_onOpenCubeUpdate);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnUpdateHadGetRewardBuffCrystalPuzzleMapInfo,_onBuffUpdate);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnUpdateTreasureBoxCrystalPuzzleMapInfo,_onBoxUpdate);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnUpdateHadGetRewardLineCrystalPuzzleMapInfo, _onLineUpdate);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnUpdateFreeDiceCrystalPuzzleMapInfo, _onFreeUpdate);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnResetMapCrystalPuzzleMapInfo, _onResetMap);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnChooseBuffCrystalPuzzleMapInfo, _onBuffChoose);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnGetFreeTimeDoneCrystalPuzzleMapInfo, _onFreeTimeDone);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnSfxLineShow, _onSfxLineShow);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnAllOpenMapCrystalPuzzleMapInfo, _onMapAllOpen);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnMapAllOpenRewardReceive, _onRetReceiveMapAllOpen);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnRetragchEventBuffCrystalPuzzleMapInfo, _onSfxEventShow);
            ALMsgSys.UnregisterMsg((int)EASSArg.OnActivityInit, _onActivityInit);
            ALMsgSys.UnregisterMsg((int)EASSArg.On_GS2GC_204_103_RetRolTen, _onRollTen);
            ALMsgSys.UnregisterMsg((int)EASSArg.On_GS2GC_204_102_RetRollOne, _onRollOne);
			WinMsg.UnregisterMsg(WinMsgType.WMSG_ITEM_NUM_CHANGE, _onBagItemChg);
			WinMsg.UnregisterMsg(WinMsgType.WMSG_ADD_ITEM_NOTIFY, _onBagItemChg);
			WinMsg.UnregisterMsg(WinMsgType.WMSG_DEL_ITEM_NOTIFY, _onBagItemChg);
			// Turned off because an effect chain cut short by hiding would otherwise leave the
			// input mask up for the next show.
			ALUGUICommon.setGameObjEnable(goAllMask,false);
	        _discardUpdateTask();
	        if (null != _m_buffList)
	        {
		        _m_buffList.Clear();
	        }

	        if (null != _m_lineItemList)
	        {
	            foreach (var tmpItem in _m_lineItemList)
	            {
	                if (null == tmpItem)
	                {
	                    continue;
	                }
	                tmpItem.hideWnd();
	            }
	        }

	        // Every effect object from the last batches is discarded and its list cleared, so the
	        // next show starts with no leftover effects on screen.
	        if (null != _m_sfxCubeFirstOpenList)
	        {
	            foreach (var tmpSfxObj in _m_sfxCubeFirstOpenList)
	            {
		            tmpSfxObj.discard();
	            }
	            _m_sfxCubeFirstOpenList.Clear();
	        }

	        if (null != _m_sfxLineOpenList)
	        {
	            foreach (var tmpSfxObj in _m_sfxLineOpenList)
	            {
		            tmpSfxObj.discard();
	            }
	            _m_sfxLineOpenList.Clear();
	        }
            
            if (null != _m_sfxCubeSelectList)
            {
                foreach (var tmpSfxObj in _m_sfxCubeSelectList)
                {
	                tmpSfxObj.discard();
                }
                _m_sfxCubeSelectList.Clear();
            }
            if (null != _m_sfxCubeRepeatOpenList)
            {
                foreach (var tmpSfxObj in _m_sfxCubeRepeatOpenList)
                {
	                tmpSfxObj.discard();
                }
                _m_sfxCubeRepeatOpenList.Clear();
            }
	        
	        // Cubes go back to the pool rather than being destroyed; _initCubeMap pops them again
	        // on the next show.
	        if (null != _m_mapCubeItemList)
	        {
	            for (int i = 0; i < _m_mapCubeItemList.Count; i++)
	            {
		            _m_cacheItem.pushBackCacheItem(_m_mapCubeItemList[i]);
	            }

	            _m_mapCubeItemList.Clear();
	        }
	        
	        _m_hasClickRoll = false;
	        // Stops the flight, done and event tweens registered in the shared container.
	        if (null != _m_tweenContainer)
	        {
	            _m_tweenContainer.killAllDoTween();
	        }
	    }
		/// <summary>
		/// Only drops the textures held by the three image wrappers; the wrappers stay for reuse,
		/// unlike _onDiscard, which discards them.
		/// </summary>
		protected override void _onReset() {
			if(null != _m_wBgWnd) {
				_m_wBgWnd.discardTexture();
			}
			if(null != _m_wIconOneWnd) {
				_m_wIconOneWnd.discardTexture();
			}
			if(null != _m_wIconTenWnd) {
				_m_wIconTenWnd.discardTexture();
			}
		}
		/// <summary>
		/// Full teardown of wrappers, countdown task, pooled cubes, line items and every effect
		/// list. Cubes are pushed back before the cache is discarded so the cache holds every
		/// instance when it is torn down.
		/// </summary>
		protected override void _onDiscard() {
			if(null != _m_wBgWnd) {
				_m_wBgWnd.discard();
			}
			if(null != _m_wIconOneWnd) {
				_m_wIconOneWnd.discard();
			}
			if(null != _m_wIconTenWnd) {
				_m_wIconTenWnd.discard();
			}
	        _discardUpdateTask();
	        if (null != _m_mapCubeItemList)
	        {
	            for (int i = 0; i < _m_mapCubeItemList.Count; i++)
	            {
		            _m_cacheItem.pushBackCacheItem(_m_mapCubeItemList[i]);
	            }

	            _m_mapCubeItemList.Clear();
	        }

	        if (null != _m_cacheItem)
	        {
	            _m_cacheItem.discard();
	        }

	        // Nulled so a later _onWndInitDoneMG builds a fresh cache, since it creates one only
	        // while this field is null.
	        _m_cacheItem = null;
	        
	        if (null != _m_lineItemList)
	        {
	            foreach (var tmpItem in _m_lineItemList)
	            {
	                if (null == tmpItem)
	                {
	                    continue;
	                }
	                tmpItem.discard();
	            }
		        _m_lineItemList.Clear();
	        }

	        
	        if (null != _m_buffList)
	        {
		        _m_buffList.Clear();
	        }
	        
	        if (null != _m_sfxCubeFirstOpenList)
	        {
		        foreach (var tmpSfxObj in _m_sfxCubeFirstOpenList)
		        {
			        tmpSfxObj.discard();
		        }
		        _m_sfxCubeFirstOpenList.Clear();
	        }
            
	        if (null != _m_sfxCubeRepeatOpenList)
	        {
		        foreach (var tmpSfxObj in _m_sfxCubeRepeatOpenList)
		        {
			        tmpSfxObj.discard();
		        }
		        _m_sfxCubeRepeatOpenList.Clear();
	        }

	        if (null != _m_sfxLineOpenList)
	        {
		        foreach (var tmpSfxObj in _m_sfxLineOpenList)
		        {
			        tmpSfxObj.discard();
		        }
		        _m_sfxLineOpenList.Clear();
	        }

	        if (null != _m_sfxCubeSelectList)
	        {
		        foreach (var tmpSfxObj in _m_sfxCubeSelectList)
		        {
			        tmpSfxObj.discard();
		        }
		        _m_sfxCubeSelectList.Clear();
	        }

		}
		/// <summary>
		/// Binds every widget and tuning value by its property name on the window, then creates the
		/// lists, image wrappers, line items, cube cache and button handlers. _onShowWndMG and
		/// _initCubeMap use the lists and cache without creating them, so this must finish before
		/// the first show.
		/// </summary>
		protected override void _onWndInitDoneMG() {
			base._onWndInitDoneMG();		
			btnBox = wnd.GetSingleProperty("btnBox") as GameObject;
			btnBuffGod = wnd.GetSingleProperty("btnBuffGod") as GameObject;
			btnBuffLuck = wnd.GetSingleProperty("btnBuffLuck") as GameObject;
			btnBuffSelect = wnd.GetSingleProperty("btnBuffSelect") as GameObject;
			mapParent = wnd.GetSingleProperty("mapParent") as RectTransform;
			btnOne = wnd.GetSingleProperty("btnOne") as GameObject;
			btnTen = wnd.GetSingleProperty("btnTen") as GameObject;
			btnPre = wnd.GetSingleProperty("btnPre") as GameObject;
			txtBoxTime = wnd.GetSingleProperty("txtBoxTime") as TextEx;
			txtBoxCount = wnd.GetSingleProperty("txtBoxCount") as TextEx;
			goBoxShow = wnd.GetSingleProperty("goBoxShow") as GameObject;
			txtOneRollCount = wnd.GetSingleProperty("txtOneRollCount") as TextEx;
			txtTenRollCount = wnd.GetSingleProperty("txtTenRollCount") as TextEx;
			imgOneRoll = wnd.GetSingleProperty("imgOneRoll") as Image;
			imgTenRoll = wnd.GetSingleProperty("imgTenRoll") as Image;
			bgImg = wnd.GetSingleProperty("bgImg") as GUIMonoRawImage;
			goResetShow = wnd.GetSingleProperty("goResetShow") as GameObject;
			btnResetHero = wnd.GetSingleProperty("btnResetHero") as GameObject;
			txtTenDesc = wnd.GetSingleProperty("txtTenDesc") as TextEx;
			sfxResetMapParent = wnd.GetSingleProperty("sfxResetMapParent") as RectTransform;
			sfxLineOpenParent = wnd.GetSingleProperty("sfxLineOpenParent") as RectTransform;
			goAllMask = wnd.GetSingleProperty("goAllMask") as GameObject;
			sfxCubeSelectParent = wnd.GetSingleProperty("sfxCubeSelectParent") as RectTransform;
			btnTreasurePreview = wnd.GetSingleProperty("btnTreasurePreview") as GameObject;
			imgRewardPreview = wnd.GetSingleProperty("imgRewardPreview") as Image;
			btnMapCleanReward = wnd.GetSingleProperty("btnMapCleanReward") as GameObject;
			prefabCubeItem = wnd.GetSingleProperty("prefabCubeItem") as GUIMonoSkin;
			sfxEventMoveParent = wnd.GetSingleProperty("sfxEventMoveParent") as RectTransform;
			sfxDoneMoveParent = wnd.GetSingleProperty("sfxDoneMoveParent") as RectTransform;
			// Array properties are fetched by element type and cast; the loops below skip null
			// elements but expect the arrays themselves to be present or null.
			goLineReward = (GUIMonoSkin[])wnd.GetMultipleProperty("goLineReward", typeof(GUIMonoSkin));
			mapCleanHide = (GameObject[])wnd.GetMultipleProperty("mapCleanHide", typeof(GameObject));
			mapCleanShow = (GameObject[])wnd.GetMultipleProperty("mapCleanShow", typeof(GameObject));
			goCanReceiveMapReward = (GameObject[])wnd.GetMultipleProperty("goCanReceiveMapReward", typeof(GameObject));
			sfxCubeOpenId = wnd.GetSingleIntProperty("sfxCubeOpenId");
			sfxResetMapId = wnd.GetSingleIntProperty("sfxResetMapId");
			sfxCubeSelectId = wnd.GetSingleIntProperty("sfxCubeSelectId");
			sfxCubeRepeatOpenId = wnd.GetSingleIntProperty("sfxCubeRepeatOpenId");
			sfxEventFlash = wnd.GetSingleIntProperty("sfxEventFlash");
			sfxEventMove = wnd.GetSingleIntProperty("sfxEventMove");
			sfxDoneFlash = wnd.GetSingleIntProperty("sfxDoneFlash");
			sfxDoneMove = wnd.GetSingleIntProperty("sfxDoneMove");
			audioMapDoneid = wnd.GetSingleIntProperty("audioMapDoneid");
			selectSfxDelayTime = wnd.GetSingleFloatProperty("selectSfxDelayTime");
			selectSfxMoveTime = wnd.GetSingleFloatProperty("selectSfxMoveTime");
			localPosDeviation = wnd.GetSingleFloatProperty("localPosDeviation");
			speedAddition = wnd.GetSingleFloatProperty("speedAddition");
			eventSfxMoveTime = wnd.GetSingleFloatProperty("eventSfxMoveTime");
			doneSfxMoveTime = wnd.GetSingleFloatProperty("doneSfxMoveTime");
			

			// Created once here and only cleared afterwards, so hide and show reuse the same list
			// instances.
			_m_mapCubeItemList = new List<GUIWndCrystalPuzzleCubeItem>();
			_m_lineItemList = new List<GUIWndCrystalPuzzleLineItem>();
			_m_sfxCubeFirstOpenList = new List<UISfxObj>();
			_m_sfxCubeRepeatOpenList = new List<UISfxObj>();
			_m_sfxLineOpenList = new List<UISfxObj>();
			_m_sfxCubeSelectList = new List<UISfxObj>();
			_m_tweenContainer = new TweenContainer();
 
		    // A wrapper is only made for a widget that exists; every later use checks the wrapper
		    // for null, so a missing image simply shows nothing.
		    if (null != imgOneRoll)
		    {
		        _m_wIconOneWnd =  new GuiWndSprite(imgOneRoll);
		    }

		    if (null != imgTenRoll)
		    {
		        _m_wIconTenWnd =  new GuiWndSprite(imgTenRoll);
		    }

		    if (null != bgImg)
		    {
		        _m_wBgWnd = new GGuiWndTexture(bgImg);
		    }
		    
		    if (null != goLineReward)
		    {
		        foreach (var item in goLineReward)
		        {
		            if (null == item)
		            {
		                continue;
		            }

	                // Line items are shown as soon as they are built, before the first
	                // _onShowWndMG.
	                var tmpItem = new GUIWndCrystalPuzzleLineItem(item);
	                tmpItem.showWnd();
		            _m_lineItemList.Add(tmpItem);
		        }
		    }

		    if (null == _m_cacheItem)
		    {
		        // The cache is built once and bound to the cube prefab, and popItem hands out
		        // instances of that prefab.
		        _m_cacheItem = new GUICrystalPuzzleMapCubeItemWndCache(3,100);
		        _m_cacheItem.init(prefabCubeItem);
		    }
		    
		    // Each button is bound to one click handler; the roll handlers share the
		    // _m_hasClickRoll guard.
		    MGUtil.combineBtnClick(btnBox,_onClickBox);
		    MGUtil.combineBtnClick(btnBuffGod,_onClickBuffGod);
		    MGUtil.combineBtnClick(btnBuffLuck,_onClickBuffLuck);
		    MGUtil.combineBtnClick(btnBuffSelect,_onClickBuffSelect);
		    MGUtil.combineBtnClick(btnOne,_onClickOne);
		    MGUtil.combineBtnClick(btnTen,_onClickTen);
		    MGUtil.combineBtnClick(btnPre,_onClickPre);
		    MGUtil.combineBtnClick(btnResetHero,_onClickResetHero);
		    MGUtil.combineBtnClick(btnTreasurePreview,_onClickMapPre);
		    MGUtil.combineBtnClick(btnMapCleanReward,_onClickMapCleanBox);

	        _m_buffList = new List<PuzzleBuffInfo>();
		}
	    #endregion //AssetEvent

	    /// <summary>
	    /// Returns all current cubes to the pool, then pops one item per cube reference row of the
	    /// current map id, pairing row i with icon_list[i]. If the map reference is missing, or its
	    /// icon count differs from the row count, it logs and leaves the map empty. Example: 25
	    /// rows and 25 icons give 25 items under mapParent in row order.
	    /// </summary>
	    private void _initCubeMap()
	    {
	        if (null != _m_mapCubeItemList)
	        {
	            for (int i = 0; i < _m_mapCubeItemList.Count; i++)
	            {
		            _m_cacheItem.pushBackCacheItem(_m_mapCubeItemList[i]);
	            }

	            _m_mapCubeItemList.Clear();
	        }
	        var mapRefObj = ModelUtil.crystalPuzzleComponent.getCrystalPuzzleMapRefObj();
	        if (null == mapRefObj)
	        {
				Debug.LogError("没有当前地图数据");
		        return;
	        }
            var lstCubeMapInfo = new List<CrystalPuzzleCubeMapRefObj>();
            HotfixRefdataCoreMgr.instance.getCrystalPuzzleCubeMapRefObjList(ModelUtil.crystalPuzzleComponent.getMapId(),lstCubeMapInfo);
            if (mapRefObj.icon_list.Count != lstCubeMapInfo.Count)
            {
                Debug.LogError("森林活动uiicon配置错误");
		        return;
            }
            
            for (int i = 0; i < lstCubeMapInfo.Count; i++)
            {
                var tmpMapInfo = lstCubeMapInfo[i];
                var tmpItem = _m_cacheItem.popItem();
                _m_mapCubeItemList.Add(tmpItem);
                // Pooled items can arrive with a transform from a previous use, so they are
                // reparented and reset to zero position and unit scale.
                tmpItem.rectTransform.SetParent(mapParent);
                tmpItem.rectTransform.localPosition = Vector3.zero;
                tmpItem.rectTransform.localScale = Vector3.one;
                var tmpGo = tmpItem.getGameObj();
                if (null != tmpGo && null != tmpGo.transform)
                {
	                // Keeps sibling order equal to row order, so in the UI later rows draw above
	                // earlier ones.
	                tmpGo.transform.SetAsLastSibling();
                }
                tmpItem.showWnd();
                
                // Reference data is applied after showWnd; _onRefreshCubeInfo later reapplies the
                // same pairing to the existing items without re-pooling.
                tmpItem.setInfo(tmpMapInfo,mapRefObj.icon_list[i]);
            }
	    }
	    
	    //--------------------GUEvent
	    
		#region GUIEvent

	    #region UpdateFunc
	    private void _onBagItemChg(object[] _params) {
			// Any add, delete or count change of a bag item redraws the potion counts and icons.
			_refreshInfo();
		}
	    private void _onClickBox(GameObject _go)
	    {
            // With no box nothing happens. When the first box's cdMs minus the whole seconds since
            // startup is at most zero, it requests that box by instance id; otherwise it queues
            // the box window. The same test drives goBoxShow in _refreshBox and _refreshBoxTask.
            var firstBox = ModelUtil.crystalPuzzleComponent.getFirstBox();
	        if (null == firstBox)
	        {
	            return;
	        }
	        else if (firstBox.cdMs - (long)Time.realtimeSinceStartup <= 0)
	        {
                ModelUtil.crystalPuzzleComponent.ReqTakeTreasureBox(firstBox.instanceId);
	        }
	        else
	        {
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_box",EALUIWndLayer.NORMAL));
	        }
        }
	    /// <summary>
	    /// Each buff button only queues its window from the puzzle bundle; the god window uses the
	    /// NORMAL layer, while the luck and select windows use U3D_MODEL.
	    /// </summary>
	    private void _onClickBuffGod(GameObject _go)
	    {
		    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_double_buff",EALUIWndLayer.NORMAL));
	    }
	    private void _onClickBuffLuck(GameObject _go)
	    {
		    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_buff_luck",EALUIWndLayer.U3D_MODEL));
	    }
	    private void _onClickBuffSelect(GameObject _go)
	    {
		    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_buff_select",EALUIWndLayer.U3D_MODEL));
	    }

	    /// <summary>
	    /// Reapplies reference rows and icons to the items already laid out. Item count, row count
	    /// and icon count must all be equal; otherwise it logs and leaves the items unchanged,
	    /// unlike _initCubeMap, which rebuilds them.
	    /// </summary>
	    private void _onRefreshCubeInfo()
	    {
	        if (null != _m_mapCubeItemList)
	        {
                var tmpMapInfo = ModelUtil.crystalPuzzleComponent.getCrystalPuzzleMapRefObj();
		        if (null == tmpMapInfo)
		        {
			        Debug.LogError("没有当前地图数据");
			        return;
		        }
                var lstCubeMapInfo = new List<CrystalPuzzleCubeMapRefObj>();
                HotfixRefdataCoreMgr.instance.getCrystalPuzzleCubeMapRefObjList(ModelUtil.crystalPuzzleComponent.getMapId(), lstCubeMapInfo);
                if (_m_mapCubeItemList.Count != lstCubeMapInfo.Count || tmpMapInfo.icon_list.Count != _m_mapCubeItemList.Count)
                {
                    Debug.LogError("森林活动ui配置错误");
                    return;
                }
                
                for (int i = 0; i < _m_mapCubeItemList.Count; i++)
                {
                    _m_mapCubeItemList[i].setInfo(lstCubeMapInfo[i],tmpMapInfo.icon_list[i]);
                }
            }
	    }

	    /// <summary>
	    /// Checks run in order: a pending roll shows a tip and stops; free dice roll first; then a
	    /// single potion; otherwise the potion shop entry in activity 1040L is looked up and, if
	    /// one purchase is affordable, the buy window is queued. The roll guard is set whenever a
	    /// request goes out.
	    /// </summary>
	    private void _onClickOne(GameObject _go)
	    {
	        if (_m_hasClickRoll)
	        {
		        GUIAddSceneCenterTip.instance.showTextTranslate("#1_puzzle_weak_network_crack_tip");
		        return;
	        }
	        
	        if (ModelUtil.crystalPuzzleComponent.getFreeDice() != 0)
	        {
                ModelUtil.crystalPuzzleComponent.ReqRollOne();
	            _m_hasClickRoll = true;
	            return;
	        }
	        
            if (NPGCommon.isItemEnough(HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.potion_item, 1L, isCombineDelegate: true))
            {
	            _m_hasClickRoll = true;
	            ModelUtil.crystalPuzzleComponent.ReqRollOne();
		        return;
	        }

		    // No shop entry is read as the activity having ended, so the player gets that tip
		    // instead of a buy window.
		    var activityShopItem = NPPlayer.instance.commonActivityComponent.getCommonActivityCommonShopItemInfo(1040L,HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.potion_sell_id);
		    if (null == activityShopItem)
		    {
			    GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
			    return;
		    }
		    if (NPGCommon.isItemEnough(activityShopItem.getCostByBuyNum(1), true, true))
		    {
                NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeItemBatch(activityShopItem,"#1_puzzle_diamondThreasureBuy_none"));
		    }
        }
	    /// <summary>
	    /// Same flow as _onClickOne without the free-dice branch: it needs batch_crack potions at
	    /// once, so with batch_crack 5 and 4 potions held it falls through to the shop check, which
	    /// still prices a single purchase.
	    /// </summary>
	    private void _onClickTen(GameObject _go)
	    {
	        if (_m_hasClickRoll)
	        {
		        GUIAddSceneCenterTip.instance.showTextTranslate("#1_puzzle_weak_network_crack_tip");
		        return;
	        }
	        
            if (NPGCommon.isItemEnough(HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.potion_item, HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.batch_crack, isCombineDelegate: true))
            {
	            _m_hasClickRoll = true;
                ModelUtil.crystalPuzzleComponent.ReqRollTen();
		        return;
	        }
	        
		    var activityShopItem = NPPlayer.instance.commonActivityComponent.getCommonActivityCommonShopItemInfo(1040L,HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.potion_sell_id);
		    if (null == activityShopItem)
		    {
			    GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
			    return;
		    }
		    if (NPGCommon.isItemEnough(activityShopItem.getCostByBuyNum(1), true, true))
		    {
                NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeItemBatch(activityShopItem,"#1_puzzle_diamondThreasureBuy_none"));
		    }
        }

	    /// <summary>
	    /// Hides the reset preview and redraws the page for the current map. Afterwards it reads
	    /// the background texture off bgImg and gives it to the reset effect; the mask blocks input
	    /// until the effect's finish callback.
	    /// </summary>
	    private void _onClickResetHero(GameObject _go)
	    {
            ALUGUICommon.setGameObjEnable(goResetShow, false);
            _refreshAll();
            //播放特效
            Texture textureOld = null;
            if (null != bgImg)
            {
	            textureOld = bgImg.texture;
            }

            ALUGUICommon.setGameObjEnable(goAllMask, true);
            // The ready callback finds the effect's curlypaper child and sets its renderer's
            // _MainTex to the captured texture; any missing piece returns early, so the effect may
            // play without that texture.
            UISfxMgr.instance.playUISfx(sfxResetMapId, sfxResetMapParent, (UISfxObj _uiSfxObj) =>
	            {
		            if (null == _uiSfxObj || null == _uiSfxObj.sfxMono || null== _uiSfxObj.sfxMono.gameObject)
		            {
			            return;
		            }
		            var objTrans = _uiSfxObj.sfxMono.gameObject.transform.Find("curlypaper");
		            if (null == objTrans || null == objTrans.gameObject)
		            {
			            return;
		            }
		            var renderCom = objTrans.GetComponent<Renderer>();
		            if (null == renderCom || null == renderCom.material)
		            {
			            return;
		            }
		            renderCom.material.SetTexture("_MainTex",textureOld);

		            // The effect object is switched off and then enabled again through setGoEnable
		            // after its texture is set; the first-open effect does the same.
		            ALUGUICommon.setGameObjEnable(_uiSfxObj.sfxMono.gameObject, false);
                    _uiSfxObj.setGoEnable();
	            }, 
	            () =>
	            {
                    // Runs when the reset effect finishes; this is where the mask raised above is
                    // lowered.
                    ALUGUICommon.setGameObjEnable(goAllMask, false);
	            });
	    }

	    private void _onClickPre(GameObject _go)
	    {
		    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_basics_reward",EALUIWndLayer.NORMAL));
        }

	    /// <summary>
	    /// While the map is clean the preview is refused with a tip; otherwise it queues the same
	    /// reward window as btnPre.
	    /// </summary>
	    private void _onClickMapPre(GameObject _go)
	    {
		    if (ModelUtil.crystalPuzzleComponent.getIsMapClean())
		    {
			    GUIAddSceneCenterTip.instance.showTextTranslate("#2_puzzle_TreasureAllCrack_tip");
				return;
            }
		    
		    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_basics_reward",EALUIWndLayer.NORMAL));

	    }

	    private void _onClickMapCleanBox(GameObject _go)
	    {
		    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_discover_treasure",EALUIWndLayer.NORMAL));
	    }

	    /// <summary>
	    /// Any earlier task is discarded first, so repeated shows never run two countdowns; no task
	    /// is created while the window object is missing.
	    /// </summary>
	    private void _initUpdateTask()
	    {
		    _discardUpdateTask();
		    if (wnd != null) {
			    _m_refreshBoxTimerTask = NPMonoTaskTimerAction.makeFrameTask(_refreshBoxTask, 1);
            }
        }
        private void _discardUpdateTask() {
		    if (_m_refreshBoxTimerTask != null) {
			    _m_refreshBoxTimerTask.discard();
            }
            _m_refreshBoxTimerTask = null;
        }

        /// <summary>
        /// Countdown label for the first box. When the remaining time is at most zero it shows the
        /// claim effect and a click-to-gain label; otherwise it hides the effect and formats the
        /// remaining value. Example: cdMs 5000 and realtimeSinceStartup 4990.7 give 5000 - 4990 =
        /// 10 for SecondsToTime_hms.
        /// </summary>
        private void _refreshBoxTask()
        {
            var firstBox = ModelUtil.crystalPuzzleComponent.getFirstBox();
	        if (null == firstBox)
	        {
	            return;
	        }
	        else if (firstBox.cdMs - (long)Time.realtimeSinceStartup <= 0)
	        {
		        ALUGUICommon.setGameObjEnable(goBoxShow,true);
			    ALUGUICommon.setLabelTxt(txtBoxTime,
					    TextTranslate.instance.getLanguage("#2_puzzle_click_gain"));
	        }
	        else
	        {
		        //剩余时间
		        ALUGUICommon.setGameObjEnable(goBoxShow,false);
		        ALUGUICommon.setLabelTxt(txtBoxTime,TextTranslate.instance.getLanguage(TimeUtil.SecondsToTime_hms(firstBox.cdMs - (long)Time.realtimeSinceStartup)));
	        }
        }
		/// <summary>
		/// Full redraw in a fixed order: box, buffs, roll info, cube reference data, cube open
		/// state, then line states, which read the cube state, then the background and ten-roll
		/// description.
		/// </summary>
		void _refreshAll() {
			_refreshBox();
            _refreshBuff();
            _refreshInfo();
            _onRefreshCubeInfo();
		    _refreshMapCube();
		    _refreshLineBtn();
		    //底图
            var crystalPuzzleMapRefObj = ModelUtil.crystalPuzzleComponent.getCrystalPuzzleMapRefObj();
		    if (null != _m_wBgWnd && null != crystalPuzzleMapRefObj) {
		        _m_wBgWnd.setTexture(crystalPuzzleMapRefObj.bg_image);
                _m_wBgWnd.showWnd();
			}
            // The ten-roll description takes batch_crack as its parameter, so it always matches
            // the potion count _onClickTen checks.
            ALUGUICommon.setLabelTxt(txtTenDesc,TextTranslate.instance.getLanguage("#2_puzzle_crack_five_times",HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.batch_crack));

		    // The map-reward marker shows only while the map is clean and its reward has not been
		    // gained; _onSfxLineShow makes the same check after the line effects.
		    if (ModelUtil.crystalPuzzleComponent.getIsMapClean() && !ModelUtil.crystalPuzzleComponent.getIsGainMapCleanReward())
		    {
			    ALUGUICommon.setGameObjEnable(goCanReceiveMapReward,true);
		    }
		    else
		    {
			    ALUGUICommon.setGameObjEnable(goCanReceiveMapReward,false);
		    }
		}
		//刷新宝箱
		private void _refreshBox()
		{
            // With no box the button is hidden; otherwise it is shown with the box count, and
            // _refreshBoxTask runs at once so the label is right before the next frame task.
            var firstBox = ModelUtil.crystalPuzzleComponent.getFirstBox();
			//如果没有宝箱直接返回 
			if (null == firstBox)
			{
                ALUGUICommon.setGameObjEnable(btnBox,false);
				return;
			}
			
            ALUGUICommon.setGameObjEnable(btnBox,true);

			//累计宝箱显示
			ALUGUICommon.setLabelTxt(txtBoxCount,ModelUtil.crystalPuzzleComponent.getBoxCount());
			//已经倒计时结束 显示特效即文字
			ALUGUICommon.setGameObjEnable(goBoxShow,firstBox.cdMs - (long)Time.realtimeSinceStartup <= 0);

            _refreshBoxTask();
		}

		//刷新buff
		void _refreshBuff()
		{
			// Rebuilds _m_buffList from the component, hides all three buff buttons, then shows
			// one per buff type present. Duplicates of a type re-enable the same button, and any
			// type not in the switch shows nothing.
			if (null != _m_buffList)
			{
				_m_buffList.Clear();
			}
            ModelUtil.crystalPuzzleComponent.AddRangeBuffList(_m_buffList);
			
            ALUGUICommon.setGameObjEnable(btnBuffGod,false);
            ALUGUICommon.setGameObjEnable(btnBuffLuck,false);
            ALUGUICommon.setGameObjEnable(btnBuffSelect,false);
			
			foreach (var tmpBuff in _m_buffList)
			{
				if (null == tmpBuff)
				{
					continue;
				}

				switch (tmpBuff.buffType)
				{
					case EPuzzleBuffType.DOUBLE:
						ALUGUICommon.setGameObjEnable(btnBuffGod,true);
						break;
					case EPuzzleBuffType.ADD_WEIGHT:
						ALUGUICommon.setGameObjEnable(btnBuffLuck,true);
						break;
					case EPuzzleBuffType.EXCLUDE_ITEM:
						ALUGUICommon.setGameObjEnable(btnBuffSelect,true);
						break;
				}
			}
		}
		
		//刷新单抽 十连等信息
		private void _refreshInfo()
		{
			//设置单抽
			if (ModelUtil.crystalPuzzleComponent.getFreeDice() > 0)
			{
				// While free dice remain the single-roll label shows the free text; otherwise it
				// shows held potions over 1, such as 3/1.
				ALUGUICommon.setLabelTxt(txtOneRollCount,TextTranslate.instance.getLanguage("#2_puzzle_btn_free"));
			}
			else
			{
				ALUGUICommon.setLabelTxt(txtOneRollCount,NPGCommon.getItemCount(HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.potion_item)
				                                              + "/"+ 1);
			}
			// The ten-roll label ignores free dice and shows held potions over batch_crack, such
			// as 3/5 when batch_crack is 5.
			ALUGUICommon.setLabelTxt(txtTenRollCount,NPGCommon.getItemCount(HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.potion_item)
			                                              + "/"+ HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.batch_crack);
			
			//设置图片
			var itemIconStr = NPGCommon.getItemIcon(HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.potion_item);
			if (null != _m_wIconOneWnd)
			{
				_m_wIconOneWnd.setTexture(itemIconStr);
                _m_wIconOneWnd.showWnd();
			}
			
			if (null != _m_wIconTenWnd)
			{
				_m_wIconTenWnd.setTexture(itemIconStr);
                _m_wIconTenWnd.showWnd();
			}

			// The clean state swaps two groups of widgets: mapCleanHide goes off and mapCleanShow
			// comes on, and the reverse while cubes remain.
			if (ModelUtil.crystalPuzzleComponent.getIsMapClean())
			{
				ALUGUICommon.setGameObjEnable(mapCleanHide,false);
				ALUGUICommon.setGameObjEnable(mapCleanShow,true);
			}
			else
			{
				ALUGUICommon.setGameObjEnable(mapCleanHide,true);
				ALUGUICommon.setGameObjEnable(mapCleanShow,false);
			}
			

		}

		/// <summary>
		/// Each item is set open exactly when the component contains its cuebIndex; every item is
		/// set either way, so open state left on a pooled item is overwritten.
		/// </summary>
		private void _refreshMapCube()
		{
			if (null == _m_mapCubeItemList)
			{
				return;
			}

			foreach (var tmpItem in _m_mapCubeItemList)
			{
				if (null == tmpItem)
				{
					continue;
				}

				if (ModelUtil.crystalPuzzleComponent.ContainsCubeIndex(tmpItem.cuebIndex))
				{
					tmpItem.setIsOpen(true);
				}
				else
				{
					tmpItem.setIsOpen(false);
				}
			}
		}

		/// <summary>
		/// Sets each line item to RECEIVEED if its line id has been received, CAN_RECEIVE if every
		/// cube in its reference cube_list is open, and NORMAL otherwise. An item with no reference
		/// or no cube_list keeps its previous state, and an empty cube_list counts as CAN_RECEIVE
		/// because the flag is never cleared.
		/// </summary>
		private void _refreshLineBtn()
		{
			if (null == _m_lineItemList)
			{
				return;
			}

			foreach (var tmpItem in _m_lineItemList)
			{
				if (null == tmpItem)
				{
					continue;
				}

				if (ModelUtil.crystalPuzzleComponent.ContainsLineId(tmpItem.getLineId()))
				{
					tmpItem.setIsReceive(ELineRewardType.RECEIVEED);
					continue;
				}

				var tmpRefObj = tmpItem.getRefInfo();
				if (null != tmpRefObj && null != tmpRefObj.cube_list)
				{
					bool isCanReceive = true;
					foreach (var tmpCubeId in tmpRefObj.cube_list)
					{
						if (!ModelUtil.crystalPuzzleComponent.ContainsCubeIndex(tmpCubeId))
						{
							isCanReceive= false;
							break;
						}
					}
					if (isCanReceive)
					{
						tmpItem.setIsReceive(ELineRewardType.CAN_RECEIVE);
					}
					else
					{
						tmpItem.setIsReceive(ELineRewardType.NORMAL);
					}
				}
			}
		}

		#endregion //UpdateFunc
		
	    #region GameFunc

	    /// <summary>
	    /// Has an empty body; opened cubes are drawn by the roll reply handlers through
	    /// _refreshMapCube.
	    /// </summary>
	    private void _onOpenCubeUpdate(params object[] _args)
	    {
	    }

	    private void _onBuffUpdate(params object[] _args)
	    {
		    _refreshBuff();
	    }
	    private void _onBoxUpdate(params object[] _args)
	    {
		    _refreshBox();
	    }
	    
	    //领取了某地图奖励
	    private void _onLineUpdate(params object[] _args)
	    {
		    _refreshLineBtn();
	    }
	    private void _onFreeUpdate(params object[] _args)
	    {
		    _refreshInfo();
	    }
	    /// <summary>
	    /// Only shows the reset preview and requests the crack log from puzzleComponent; the redraw
	    /// for the new map waits for _onClickResetHero.
	    /// </summary>
	    private void _onResetMap(params object[] _args)
	    {
            ALUGUICommon.setGameObjEnable(goResetShow, true);
            ModelUtil.puzzleComponent.ReqPuzzleCrackLog();
	    }

	    private void _onBuffChoose(params object[] _args)
	    {
		    GUIAddSceneCenterTip.instance.showTextTranslate("#1_puzzle_buff_select_suc");
	    }

	    /// <summary>
	    /// Handles the single-roll reply. The mask goes up and the roll guard clears before any
	    /// check, so even an empty reply frees the roll buttons. An error code shows the error tip
	    /// and lowers the mask; a success starts the flight, open effect and reward window chain
	    /// below.
	    /// </summary>
	    private void _onRollOne(params object[] _args)
	    {
		    ALUGUICommon.setGameObjEnable(goAllMask, true);
		    _m_hasClickRoll = false;
		    ModelUtil.puzzleComponent.ReqPuzzleCrackLog();
		    if (null == _args)
		    {
			    return;
		    }

		    // The reply object is expected as the first argument; any other type leads to the
		    // early return below.
		    var retRoll = _args[0] as GS2GC_204_102_RetRollOne;
		    if (null == retRoll || (0 == retRoll.getErrCode() && null == retRoll.getResult()))
		    {
			    return;
		    }

		    if (0 != retRoll.getErrCode())
		    {
			    GUIAddSceneCenterTip.instance.showErrorInfo(retRoll.getErrCode());
			    ALUGUICommon.setGameObjEnable(goAllMask, false);
			    return;
		    }

		    var singleRoleResult = retRoll.getResult();
		    var idList = new List<long>(){singleRoleResult.getCubeId()};
		    
		    // A first open waits to redraw the cubes until the flight lands, so the cube only
		    // appears open when the effect reaches it.
		    if (singleRoleResult.getIsFirstOpenMap())
		    {
			    // Captured so each later callback can drop out if the page was hidden or shown
			    // again in the meantime.
			    var serialize = _m_lOpSerialize;
			    ALStepCounter stepCounter = new ALStepCounter();
			    // One step, counted when the first-open effect finishes; its done delegate lowers
			    // the mask and queues the reward window with this single result.
			    stepCounter.chgTotalStepCount(1);
			    stepCounter.regAllDoneDelegate(() =>
			    {
				    //动画播放完成 弹框
				    if (serialize != _m_lOpSerialize)
				    {
					    return;
				    }
				    ALUGUICommon.setGameObjEnable(goAllMask, false);
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_continuous_get_reward",EALUIWndLayer.U3D_MODEL, 
					    new List<Puzzle_OneRoleResult>(){singleRoleResult}));
			    });
			    if (null != btnOne)
			    {
				    _playCubeSelectSfx(btnOne.transform,idList, () =>
				    {
					    if (_m_lOpSerialize != serialize)
					    {
						    return;
					    }
					    _refreshMapCube();
					    _playCubeFirstOpenSfx(idList, () =>
					    {
						    stepCounter.addDoneStepCount();
					    });
				    });
			    }
		    }
		    else
		    {
			    // Not a first open, so the cubes are redrawn at once and the repeat effect runs
			    // after the flight.
			    _refreshMapCube();
			    var serialize = _m_lOpSerialize;
			    if (null != btnOne)
			    {
				    _playCubeSelectSfx(btnOne.transform, idList, () =>
				    {
					    if (_m_lOpSerialize != serialize)
					    {
						    return;
					    }
					    _playCubeRepeatOpenSfx(idList, () =>
					    {
						    ALUGUICommon.setGameObjEnable(goAllMask, false);
						    //动画播放完成 弹框
						    if (_m_lOpSerialize != serialize)
						    {
							    return;
						    }
						    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_continuous_get_reward",EALUIWndLayer.U3D_MODEL, 
							    new List<Puzzle_OneRoleResult>(){singleRoleResult}));
					    });
				    });
			    }
		    }
	    }
	    /// <summary>
	    /// Same shape as _onRollOne for a list of results: mask up, guard cleared, crack log
	    /// requested, then error handling before the effect chain.
	    /// </summary>
	    private void _onRollTen(params object[] _args)
	    {
		    ALUGUICommon.setGameObjEnable(goAllMask,true);
		    _m_hasClickRoll = false;
		    ModelUtil.puzzleComponent.ReqPuzzleCrackLog();
		    if (null == _args)
		    {
			    return;
		    }

		    var retRoll = _args[0] as GS2GC_204_103_RetRolTen;
		    if (null == retRoll || (0 == retRoll.getErrCode() && null == retRoll.getResultList()))
		    {
			    return;
		    }
		    
		    if (0 != retRoll.getErrCode())
		    {
			    GUIAddSceneCenterTip.instance.showErrorInfo(retRoll.getErrCode());
			    ALUGUICommon.setGameObjEnable(goAllMask,false);
			    return;
		    }

		    List<Puzzle_OneRoleResult> lstResult = retRoll.getResultList();
		    
		    // Cube ids are split into first-open and repeat lists, while idList keeps every id in
		    // reply order for the flights. Example: 10 results with 3 first opens give lists of 3,
		    // 7 and 10.
		    List<long> firstOpenIdList = new List<long>();
		    List<long> repeatOpenIdList = new List<long>();
		    List<long> idList = new List<long>();
		    foreach (var tmpResult in lstResult)
		    {
			    if (tmpResult.getIsFirstOpenMap())
			    {
				    firstOpenIdList.Add(tmpResult.getCubeId());
			    }
			    else
			    {
				    repeatOpenIdList.Add(tmpResult.getCubeId());
			    }
			    idList.Add(tmpResult.getCubeId());
		    }

		    if (firstOpenIdList.Count > 0)
		    {
			    var serialize = _m_lOpSerialize;
			    ALStepCounter stepCounter = new ALStepCounter();
			    // Two steps, one from each open effect; both effect methods call their done action
			    // even for an empty list, so a batch that is all first opens still reaches two.
			    stepCounter.chgTotalStepCount(2);
			    stepCounter.regAllDoneDelegate(() =>
			    {
				    //动画播放完成 弹框
				    if (_m_lOpSerialize != serialize)
				    {
					    return;
				    }

				    ALUGUICommon.setGameObjEnable(goAllMask, false);
				    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_crystal_puzzle_continuous_get_reward",EALUIWndLayer.U3D_MODEL, lstResult));
			    });

			    if (null != btnTen)
			    {
				    _playCubeSelectSfx(btnTen.transform, idList, () =>
				    {
					    if (_m_lOpSerialize != serialize)
					    {
						    return;
					    }
					    _refreshMapCube();
					    _playCubeFirstOpenSfx(firstOpenIdList, () =>
					    {
						    if (_m_lOpSerialize != serialize)
						    {
							    return;
						    }
						    stepCounter.addDoneStepCount();
					    });
					    _playCubeRepeatOpenSfx(repeatOpenIdList, () =>
					    {
						    if (_m_lOpSerialize != serialize)
						    {
							    return;
						    }
						    stepCounter.addDoneStepCount();
					    });
				    });
			    }
		    }
		    else
		    {
			    // No cube is new, so the cubes are redrawn at once and every id goes through the
			    // repeat effect after the flights.
			    _refreshMapCube();
			    var serialize = _m_lOpSerialize;
			    if (null != btnTen)
			    {
				    _playCubeSelectSfx(btnTen.transform, idList, () =>
				    {
					    if (_m_lOpSerialize != serialize)
					    {
						    return;
					    }
					    _playCubeRepeatOpenSfx(idList, () =>
					    {
						    ALUGUICommon.setGameObjEnable(goAllMask, false);
						    //动画播放完成 弹框
						    if (_m_lOpSerialize != serialize)
						    {
							    return;
						    }

                            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_crystal_puzzle_continuous_get_reward", EALUIWndLayer.U3D_MODEL, lstResult));
					    });
				    });
			    }
		    }
	    }

	    /// <summary>
	    /// Plays one open effect per cube found in the map after discarding the previous batch, and
	    /// calls _doneAction once all of them finish. Ids without an item are skipped and add no
	    /// step. With a null or empty list, or sfxCubeOpenId of zero or less, done runs at once.
	    /// </summary>
	    private void _playCubeFirstOpenSfx(List<long> _cubeIdList, Action _doneAction)
	    {
		    if (null == _cubeIdList || _cubeIdList.Count == 0 || sfxCubeOpenId <= 0)
		    {
			    _doneAction?.Invoke();
			    return;
		    }

		    if (null != _m_sfxCubeFirstOpenList)
		    {
			    foreach (var tmpSfxObj in _m_sfxCubeFirstOpenList)
			    {
				    tmpSfxObj?.discard();
			    }

			    _m_sfxCubeFirstOpenList.Clear();
		    }

		    // Steps are added one per effect as it is started, so the total equals the number of
		    // cubes actually found.
		    ALStepCounter stepCounter = new ALStepCounter();
		    stepCounter.regAllDoneDelegate(_doneAction);
		    
		    foreach (var tmpCubeId in _cubeIdList)
		    {
			    var tmpItem = getCubeItemWnd(tmpCubeId);
			    if (null == tmpItem || tmpItem.getGameObj() == null)
			    {
				    continue;
			    }

			    stepCounter.chgTotalStepCount(1);
			    UISfxMgr.instance.playUISfx(sfxCubeOpenId, tmpItem.rectTransform,
				    (UISfxObj _uiSfxObj) =>
				    {
					    if (null == _uiSfxObj || null == _uiSfxObj.sfxMono || null == _uiSfxObj.sfxMono.gameObject)
					    {
						    return;
					    }

					    var imgCom = _uiSfxObj.sfxMono.gameObject.GetComponent<Image>();
					    var animCom = _uiSfxObj.sfxMono.gameObject.GetComponent<Animation>();
					    if (null != animCom)
					    {
						    // The clip is forced to play from the start on each effect object.
						    animCom.ForcePlay("sfx_127_12711");
					    }

					    if (null == tmpItem.goTopBg)
					    {
						    return;
					    }
					    // Copies the cube's top background sprite into the effect image, then
					    // works out where that sprite sits inside its texture so the material can
					    // sample only that region.
					    imgCom.sprite = tmpItem.goTopBg.sprite;
					    if (null == imgCom.sprite)
					    {
						    return;
					    }
					    var tmpRect = imgCom.sprite.textureRect;
					    var tmpRectOffset = imgCom.sprite.textureRectOffset;
					    if (null == imgCom.sprite.texture)
					    {
						    return;
					    }
					    var tmpSize = new Vector2(imgCom.sprite.texture.width, imgCom.sprite.texture.height);

					    // UV rect as (x, y, width, height) in texture fractions. Example:
					    // textureRect at (128, 64), offset (0, 0), sprite rect 64 by 64, texture
					    // 512 by 256 give (0.25, 0.25, 0.125, 0.25).
					    Vector4 tmpUvRect = new Vector4((tmpRect.x - tmpRectOffset.x) / tmpSize.x, (tmpRect.y - tmpRectOffset.y) / tmpSize.y, imgCom.sprite.rect.width / tmpSize.x, imgCom.sprite.rect.height / tmpSize.y);
					    if (null != imgCom.material)
					    {
						    imgCom.material.SetVector(_m_shaderPro_UvRect, tmpUvRect);
						    imgCom.material.SetFloat(_m_centerMaskRange,0);
					    }

					    ALUGUICommon.setGameObjEnable(_uiSfxObj.sfxMono.gameObject, false);
					    _uiSfxObj.setGoEnable();
					    _m_sfxCubeFirstOpenList.Add(_uiSfxObj);
				    }, 
				    stepCounter.addDoneStepCount);
		    }

		    // A zero total means no id matched an item, so the counter is reset and done is called
		    // here directly.
		    if (stepCounter.totalStep == 0)
		    {
                stepCounter.resetAll();
                _doneAction?.Invoke();
		    }
	    }

	    /// <summary>
	    /// Cached shader property ids for the UV rect and center mask values set on the first-open
	    /// effect's material.
	    /// </summary>
	    private static readonly int _m_shaderPro_UvRect = Shader.PropertyToID("_UVRect");
	    private static readonly int _m_centerMaskRange = Shader.PropertyToID("_CenterMaskRange");

	    /// <summary>
	    /// Same structure as the first-open method but plays sfxCubeRepeatOpenId and does no sprite
	    /// setup; its start guard also tests sfxCubeOpenId, so that id gates this effect too.
	    /// </summary>
	    private void _playCubeRepeatOpenSfx(List<long> _cubeIdList, Action _doneAction)
	    {
		    if (null == _cubeIdList || _cubeIdList.Count == 0 || sfxCubeOpenId <= 0)
		    {
			    _doneAction?.Invoke();
			    return;
		    }

		    if (null != _m_sfxCubeRepeatOpenList)
		    {
			    foreach (var tmpSfxObj in _m_sfxCubeRepeatOpenList)
			    {
				    tmpSfxObj?.discard();
			    }

			    _m_sfxCubeRepeatOpenList.Clear();
		    }

		    ALStepCounter stepCounter = new ALStepCounter();
		    stepCounter.regAllDoneDelegate(_doneAction);
		    
		    foreach (var tmpCubeId in _cubeIdList)
		    {
			    var tmpItem = getCubeItemWnd(tmpCubeId);
			    if (null == tmpItem || tmpItem.getGameObj() == null)
			    {
				    continue;
			    }

			    stepCounter.chgTotalStepCount(1);
			    //显示内容可能会乱
			    UISfxMgr.instance.playUISfx(sfxCubeRepeatOpenId, tmpItem.rectTransform,
				    (UISfxObj _uiSfxObj) =>
				    {
					    if (null == _uiSfxObj || null == _uiSfxObj.sfxMono || null == _uiSfxObj.sfxMono.gameObject)
					    {
						    return;
					    }
					    _m_sfxCubeRepeatOpenList.Add(_uiSfxObj);
				    }, 
				    stepCounter.addDoneStepCount);
		    }

		    if (stepCounter.totalStep == 0)
		    {
                stepCounter.resetAll();
                _doneAction?.Invoke();
            }
	    }


	    /// <summary>
	    /// Flies one select effect from _startTrans to each cube found, staggered by
	    /// selectSfxDelayTime, and calls _doneAction when every flight completes. It first discards
	    /// the previous select effects and calls killAllDoTween on the shared container, which also
	    /// holds the done and event move tweens.
	    /// </summary>
	    private void _playCubeSelectSfx(Transform _startTrans,List<long> _cubeIdList,Action _doneAction)
	    {
		    if (null == _cubeIdList || _cubeIdList.Count == 0 || sfxCubeOpenId <= 0 ||
		        null == sfxCubeSelectParent)
		    {
			    _doneAction?.Invoke();
			    return;
		    }

		    if (null != _m_sfxCubeSelectList)
		    {
			    foreach (var tmpSfxObj in _m_sfxCubeSelectList)
			    {
				    tmpSfxObj.discard();
			    }

			    _m_sfxCubeSelectList.Clear();
		    }

		    if (null != _m_tweenContainer)
		    {
			    _m_tweenContainer.killAllDoTween();
		    }

		    var stepCounter = new ALStepCounter();
		    stepCounter.regAllDoneDelegate(_doneAction);
		    
		    foreach (var tmpCubeId in _cubeIdList)
		    {
			    var itemWnd = getCubeItemWnd(tmpCubeId);
			    if (null == itemWnd || itemWnd.getGameObj() == null)
			    {
				    continue;
			    }
                // Each delayed start captures the serial, so a page hidden before the delay ends
                // plays no effect.
                var serialize = _m_lOpSerialize;
                
                //延迟播放单个Sfx
                MGTask.doInUpdate(() =>
	                {
		                // A stale serial still counts its step, so the counter can reach its total
		                // instead of waiting on a flight that never starts.
		                if (serialize != _m_lOpSerialize)
		                {
			                stepCounter.addDoneStepCount();
			                return;
		                }

		                // Both points are converted into the effect parent's local space when the
		                // delay ends, so layout changes during the delay are taken into account.
		                Vector3 startLocalPos =
			                sfxCubeSelectParent.InverseTransformPoint(
				                _startTrans.position);
		                Vector3 endLocalPos =
			                sfxCubeSelectParent.InverseTransformPoint(itemWnd.getGameObj()
			                                                                 .transform
			                                                                 .position);
		                UISfxMgr.instance.playUISfx(sfxCubeSelectId, sfxCubeSelectParent,
			                _uiSfxObj =>
			                {
				                if (null == _uiSfxObj || null == _uiSfxObj.sfxMono ||
				                    null == _uiSfxObj.sfxMono.gameObject)
				                {
					                return;
				                }

				                _uiSfxObj.setLocalPos(startLocalPos);
				                _m_sfxCubeSelectList?.Add(_uiSfxObj);
				                // A Catmull-Rom path through start, a midpoint jittered
				                // horizontally by localPosDeviation, and the cube; its completion
				                // counts one step.
				                _m_tweenContainer?.regDoTween(
					                _uiSfxObj.sfxMono.transform
					                         .DOLocalPath(new[]
					                         {
						                         startLocalPos,
						                         new Vector3(
							                         UnityEngine.Random.Range(
								                         (endLocalPos.x + startLocalPos.x) /
								                         2 -
								                         localPosDeviation,
								                         (endLocalPos.x + startLocalPos.x) /
								                         2 +
								                         localPosDeviation),
							                         (endLocalPos.y + startLocalPos.y) / 2,
							                         0),
						                         endLocalPos
					                         }, UnityEngine.Random.Range(speedAddition,
						                         speedAddition + speedAddition), PathType.CatmullRom)
					                         .SetEase(Ease.OutSine)
					                         .OnComplete(() =>
					                         {
						                         stepCounter.addDoneStepCount();
					                         }));
			                });
                }, stepCounter.totalStep * selectSfxDelayTime);
                // The delay above reads totalStep before this increment, so found cubes start at
                // 0, d, 2d and so on; with d = 0.1 the third cube starts at 0.2.
                stepCounter.chgTotalStepCount(1);
			}
		    
		    if (stepCounter.totalStep == 0)
		    {
                stepCounter.resetAll();
                _doneAction?.Invoke();
            }
	    }

        //获得item
        private GUIWndCrystalPuzzleCubeItem getCubeItemWnd(long _cubeId)
        {
            // Linear search by cuebId, which differs from the cuebIndex used for open state;
            // returns the first match or null.
            if (null == _m_mapCubeItemList || _m_mapCubeItemList.Count == 0)
            {
                return null;
            }

            foreach (var tmpItem in _m_mapCubeItemList)
            {
                if (null != tmpItem && tmpItem.cuebId == _cubeId)
                {
                    return tmpItem;
                }
            }
            return null;
        }     
	    /// <summary>
	    /// Plays one effect per CAN_RECEIVE line that holds at least one of the given cube ids,
	    /// placed from the line's stored local position and rotation strings, and calls _doneAction
	    /// after all finish. With a null or empty list, or no matching line, done runs at once.
	    /// </summary>
	    private void _playSfxLineReward(List<long> _cubeIdList, Action _doneAction)
	    {
		    if (null == _cubeIdList || _cubeIdList.Count == 0 )
		    {
			    _doneAction?.Invoke();
			    return;
		    }

		    if (null != _m_sfxLineOpenList)
		    {
			    foreach (var tmpSfxObj in _m_sfxLineOpenList)
			    {
				    tmpSfxObj?.discard();
			    }

			    _m_sfxLineOpenList.Clear();
		    }

		    ALStepCounter stepCounter = new ALStepCounter();
		    stepCounter.regAllDoneDelegate(_doneAction);
		        
		    foreach (var lineItem in _m_lineItemList)
		    {
			    if (null == lineItem || lineItem.rewardType != ELineRewardType.CAN_RECEIVE)
			    {
				    continue;
			    }
			    //这个点可以领取奖励 查看这个线是不是已经全
			    foreach (var tmpCubeId in _cubeIdList)
			    {
				    if (!lineItem.containsCubeId(tmpCubeId))
				    {
					    continue;
				    }

				    // One step per matching line, not per cube.
				    stepCounter.chgTotalStepCount(1);
				    UISfxMgr.instance.playUISfx(lineItem.sfxOpenId, sfxLineOpenParent,
					    (UISfxObj _uiSfxObj) =>
					    {
						    if (null == _uiSfxObj)
						    {
							    return;
						    }
						    _uiSfxObj.setLocalPos(ViewUtil.GetVector3(lineItem.strLocalLocation, ""));
						    _uiSfxObj.setLocalRotation(ViewUtil.GetVector3(lineItem.strLocalRotation, ""));
						    _m_sfxLineOpenList.Add(_uiSfxObj);
					    }, 
					    stepCounter.addDoneStepCount);
				    // The break stops a line from playing twice when several ids hit it; ids 4 and
				    // 9 on the same line give one effect.
				    break;
			    }
		    }

		    if (stepCounter.totalStep == 0)
		    {
                stepCounter.resetAll();
                _doneAction?.Invoke();
            }
	    }
	    //线开启特效播放
	    private void _onSfxLineShow(params object[] _args)
	    {
		    if (null == _args || _args.Length == 0)
		    {
			    return;
		    }

		    // The first argument must be a List<long> of cube ids; any other type is ignored and
		    // no mask is raised.
		    var tmpList = _args[0] as List<long>;
		    if (null == tmpList)
		    {
			    return;
		    }

		    ALUGUICommon.setGameObjEnable(goAllMask,true);
		    
		    // Line states are redrawn before the effect, so lines that just became CAN_RECEIVE are
		    // the ones picked.
		    _refreshLineBtn();
		    _playSfxLineReward(tmpList,() =>
		    {
			    ALUGUICommon.setGameObjEnable(goAllMask, false);

			    //查看是否已经全开
			    if (ModelUtil.crystalPuzzleComponent.getIsMapClean() && !ModelUtil.crystalPuzzleComponent.getIsGainMapCleanReward())
			    {
				    // When the map has just become clean with its reward pending, the reward
				    // marker and the map-done audio wait for the done effects to finish.
				    _playMapDoneSfx(() =>
				    {
					    ALUGUICommon.setGameObjEnable(goCanReceiveMapReward, true);
					    PlayerAudioMgr.instance.playClip(audioMapDoneid);
				    });
			    }
			    else
			    {
				    ALUGUICommon.setGameObjEnable(goCanReceiveMapReward, false);
			    }
		    });
	    }

	    private void _onMapAllOpen(params object[] _args)
	    {
		    _refreshInfo();
	    }
	    //同一个op内状态需要变化
	    private void _onFreeTimeDone(params object[] _args)
	    {
		    // When the free timer ends, the page re-enters the puzzle to pull fresh state from the
		    // server.
		    ModelUtil.crystalPuzzleComponent.ReqEnterPuzzle();
	    }

	    private void _onRetReceiveMapAllOpen(params object[] _args)
	    {
		    _refreshAll();
	    }
	    /// <summary>
	    /// Plays the flash on btnPre, then on its finish plays the move effect in
	    /// sfxDoneMoveParent, starting at btnPre's position and tweening toward
	    /// sfxDoneMoveParent.localPosition over doneSfxMoveTime. _doneAction runs when the move
	    /// effect finishes. With btnPre or the parent missing it returns without calling
	    /// _doneAction.
	    /// </summary>
	    void _playMapDoneSfx(Action _doneAction)
	    {
		    if (null == btnPre || null == sfxDoneMoveParent)
		    {
			    return;
		    }
		    UISfxMgr.instance.playUISfx(sfxDoneFlash, btnPre.transform
			    , (UISfxObj _uiSfxObj) =>
			    {
			    },
			    () =>
			    {
				    UISfxMgr.instance.playUISfx(sfxDoneMove, sfxDoneMoveParent
					    , (UISfxObj _uiSfxObj) =>
					    {
						    if (null == _uiSfxObj || null == _uiSfxObj.sfxMono)
						    {
							    return;
						    }
						    // The start point is btnPre's world position converted into the
						    // parent's local space, so the effect seems to leave the button.
						    Vector3 localPos = sfxDoneMoveParent.InverseTransformPoint(btnPre.transform.position);
						    _uiSfxObj.setLocalPos(localPos);
						    _m_tweenContainer?.regDoTween(
							    _uiSfxObj.sfxMono.transform.DOLocalMove(sfxDoneMoveParent.localPosition, doneSfxMoveTime, false));
					    },
					    () =>
					    {
						    _doneAction?.Invoke();
					    });
			    });
	    }

	    /// <summary>
	    /// On activity init the map is rebuilt, since the map id may have changed, then redrawn and
	    /// requested again from the server.
	    /// </summary>
	    private void _onActivityInit(params object[] _args)
	    {
		    _initCubeMap();
            _refreshAll();
            ModelUtil.crystalPuzzleComponent.ReqEnterPuzzle();
	    }

	    /// <summary>
	    /// Parses the buff type from the first argument's string and plays the event move effect at
	    /// the origin of sfxDoneMoveParent, then tweens it to the matching button over
	    /// eventSfxMoveTime. No finish callback is passed.
	    /// </summary>
	    private void _onSfxEventShow(params object[] _args)
	    {
		    if (null == _args || _args.Length == 0)
		    {
			    return;
		    }

		    EPuzzleBuffType buffType = EPuzzleBuffTypeFactory.CreateEnum(_args[0].ToString());
		    
            UISfxMgr.instance.playUISfx(sfxEventMove,sfxDoneMoveParent,
            (UISfxObj _uiSfxObj) =>
            {
	            if (null == _uiSfxObj || null == _uiSfxObj.sfxMono)
	            {
		            return;
	            }
	            _uiSfxObj.setLocalPos(Vector3.zero);

	            var endPos = Vector3.zero;
	            // DOUBLE flies to the god buff button and TREASURE_BOX to the box button; any
	            // other type, or a missing button, leaves the target at the origin.
	            if (buffType == EPuzzleBuffType.DOUBLE && null != btnBuffGod)
	            {
		            endPos = sfxDoneMoveParent.InverseTransformPoint(btnBuffGod.transform.position);
	            }
	            else if (buffType == EPuzzleBuffType.TREASURE_BOX && null != btnBox)
	            {
		            endPos = sfxDoneMoveParent.InverseTransformPoint(btnBox.transform.position);
	            }

	            _m_tweenContainer?.regDoTween(_uiSfxObj.sfxMono.transform.DOLocalMove(endPos, eventSfxMoveTime, false));
            }, 
            null);
	    }
	    #endregion //GameFunc
		
		#endregion	


	    //--------------------data
	    private NPMonoTaskTimerAction _m_refreshBoxTimerTask        = default;   

	    /// <summary>
	    /// Line items built from goLineReward; they are hidden on hide and discarded only in
	    /// _onDiscard.
	    /// </summary>
	    private List<GUIWndCrystalPuzzleLineItem>  _m_lineItemList  = default; //蔬菜线信息
	    private List<PuzzleBuffInfo>               _m_buffList      = default; //buff信息
	    
	    private GGuiWndTexture      _m_wBgWnd               = default;
	    private GuiWndSprite        _m_wIconOneWnd          = default;
	    private GuiWndSprite        _m_wIconTenWnd          = default;
	    
	    /// <summary>
	    /// Each effect list holds the objects of the latest batch only; the play methods discard
	    /// the old batch before starting a new one, and hide and discard clear them all.
	    /// </summary>
	    private List<UISfxObj>      _m_sfxCubeFirstOpenList = default;//一次或者第一次开启方块动画特效
	    private List<UISfxObj>      _m_sfxCubeRepeatOpenList= default;//重复开启方块动画特效
	    private List<UISfxObj>      _m_sfxLineOpenList      = default;//开启线动画列表
	    private List<UISfxObj>      _m_sfxCubeSelectList    = default;//随机选择方块列表展示
	    #region 特效相关控件
	    /// <summary>
	    /// Shared by the select flights and the done and event moves, so a kill here stops all of
	    /// them.
	    /// </summary>
	    private TweenContainer      _m_tweenContainer       = default; //动画容器
	    #endregion
	    #region 
	    /// <summary>
	    /// Set when a roll request is sent and cleared at the top of the reply handler; while set,
	    /// both roll buttons show a tip instead of sending.
	    /// </summary>
	    private bool _m_hasClickRoll = default;
	    //cube集合
	    private GUICrystalPuzzleMapCubeItemWndCache _m_cacheItem = default;
	    /// <summary>
	    /// Items popped from _m_cacheItem in reference-row order; every path that clears this list
	    /// pushes its items back first.
	    /// </summary>
	    List<GUIWndCrystalPuzzleCubeItem> _m_mapCubeItemList   = default; //地图格子列表
	    /// <summary>
	    /// Incremented on each show and hide; callbacks compare a captured copy against it to drop
	    /// work from an earlier visit.
	    /// </summary>
	    private long _m_lOpSerialize = default;
	    #endregion
	}
}
