/*
 * Runs the VIP forest puzzle page. It lays out a grid of cube items from config for the current
 * map and copies the puzzle component's state into the widgets: opened cubes, line rewards, buffs,
 * the treasure box countdown, and potion and VIP score counts. Roll replies become chained effects
 * that fly from a roll button to the cubes, flip them, and then queue a reward window.
 * _onWndInitDoneMG binds widgets and builds helpers once, _onShowWndMG rebuilds the grid,
 * registers handlers and refreshes, _onHideWnd undoes that and releases effects, and _onDiscard
 * frees everything. Effect callbacks capture _m_lOpSerialize and stop if a show or hide has
 * changed it since, while goAllMask blocks input during a chain.
 */
using ALPackage;
using UnityEngine;
using System.Collections.Generic;
using FENTEDOR;
using FENTEDOR.CustomUI;
using UnityEngine.UI;
using DG.Tweening;
using Hotfix;
using Hotfix.GS2GC;
using Hotfix.GS2GC.p204_PuzzleOp;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// VIP森林页面
    /// </summary>
    public class GUIWndPuzzleVIPPage : NPGGUIPrefabSubWndCustom
    {
        /// <summary>
        /// These widget fields are public, but _onWndInitDoneMG reassigns each of them by name from
        /// the window's property table, so any value set beforehand is overwritten there.
        /// </summary>
        public GameObject   btnBox;
        public GameObject   btnBuffGod;
        public GameObject   btnBuffLuck;
        public GameObject   btnBuffSelect;
        public RectTransform mapParent;
        public GameObject   btnOne;
        public GameObject   btnTen;
        public GameObject   btnVip;
        public GameObject   btnPre;

        public TextEx txtBoxTime;
        public TextEx txtBoxCount;
        public GameObject goBoxShow;

        public TextEx txtOneRollCount;
        public TextEx txtTenRollCount;
        public Image imgOneRoll;
        public Image imgTenRoll;

        public TextEx txtVipExpCount;
        public TextEx txtVipCount;
        public Image vipSlider;
        public GameObject goVipEnoughShow;

        public GUIMonoRawImage bgImg;

        public GameObject    goResetShow;
        public GameObject    btnResetHero;

        public TextEx txtTenDesc;
        public TextEx txtVIPDesc;

        public RectTransform    sfxVipRewardParent;
        public RectTransform    sfxResetMapParent;
        public RectTransform    sfxLineOpenParent;

        public GameObject       goAllMask;

        public RectTransform    sfxCubeSelectParent;

        public GameObject       btnTreasurePreview;
        public Image            imgRewardPreview;

        public GameObject       btnMapCleanReward;

        public GUIMonoSkin      prefabCubeItem;

        public RectTransform    sfxEventMoveParent;
        public RectTransform    sfxDoneMoveParent;

        public GameObject       btnVipTip;

        /// <summary>
        /// Filled by GetMultipleProperty. Each non-null goLineReward entry becomes one
        /// GUIWndPuzzleLineItem. The other three arrays are switched on or off as whole groups from
        /// the map-clean and reward-claimed state.
        /// </summary>
        public GUIMonoSkin[]    goLineReward;
        public GameObject[]     mapCleanHide;
        public GameObject[]     mapCleanShow;
        public GameObject[]     goCanReceiveMapReward;

        /// <summary>
        /// Effect and audio ids come from the window's int properties. The cube flip, cube select
        /// and VIP reward players return early without playing when sfxCubeOpenId or sfxVipRewardId
        /// is not positive.
        /// </summary>
        public int sfxVipRewardId;  //VIP拿药动画
        public int sfxCubeOpenId;   //方块翻开动画
        public int sfxResetMapId;   //地图重置动画
        public int sfxCubeSelectId; //抽卡选择动画
        public int sfxCubeRepeatOpenId; //抽到重复宝箱开启UI下动画
        public int sfxEventFlash;   //事件闪动动画
        public int sfxEventMove;    //事件移动动画
        public int sfxDoneFlash;    //完成闪动动画
        public int sfxDoneMove;     //完成移动动画
        public int audioMapDoneid;  //地图完成音效id

        /// <summary>
        /// Float tuning values are read from the window's properties. _playCubeSelectSfx staggers
        /// launches by selectSfxDelayTime, jitters the path midpoint by up to localPosDeviation and
        /// picks a flight time from speedAddition. The event and done flights use their own move
        /// times.
        /// </summary>
        public float selectSfxDelayTime;    //选择动画延迟
        public float selectSfxMoveTime; //选择特效移动时间
        public float localPosDeviation; //选择特效运动偏移参数,横向偏移一半
        public float speedAddition; //选择特效运动速率,随机范围运动时间
        public float eventSfxMoveTime;  //事件移动特效运动时间
        public float doneSfxMoveTime;   //完成移动特效运动时间

        /// <summary>
        /// Created by _initUpdateTask to call _refreshBoxTask repeatedly so the countdown label
        /// keeps moving. It is discarded on hide and on discard.
        /// </summary>
        private NPMonoTaskTimerAction   _m_refreshBoxTimerTask;    //宝箱刷新任务

        /// <summary>
        /// One wrapper per bound goLineReward entry, built once in _onWndInitDoneMG. It is shown
        /// and hidden with the page and discarded only in _onDiscard.
        /// </summary>
        private List<GUIWndPuzzleLineItem>  _m_lineItemList;

        /// <summary>
        /// Taken from ModelUtil.puzzleComponent in _onShowWndMG before _refreshAll runs, because
        /// the refresh helpers read through this field.
        /// </summary>
        private ActivityPuzzleComponent         _m_puzzleComponent;

        /// <summary>
        /// Scratch list that _refreshBuff clears and refills from the component on each call. It is
        /// used only to decide which buff buttons appear.
        /// </summary>
        private List<PuzzleBuffInfo>            _m_buffList;

        //背景图wnd
        private GGuiWndTexture _m_wBgWnd = null;
        //ICON1wnd
        private GuiWndSprite _m_wIconOneWnd = null;
        //ICON2wnd
        private GuiWndSprite _m_wIconTenWnd = null;
        //ICON预览
        private GuiWndSprite _m_wIconPreviewWnd = null;

        #region 特效timerTask
        /// <summary>
        /// Live effect objects of each kind. Each player discards and clears its own list before
        /// starting a new batch, and hide and discard release every list.
        /// </summary>
        private List<UISfxObj>                  _m_sfxVipRewardList;
        private List<UISfxObj>                  _m_sfxCubeFirstOpenList;//首次翻开方块列表
        private List<UISfxObj>                  _m_sfxCubeRepeatOpenList;//重复翻开方块列表
        private List<UISfxObj>                  _m_sfxLineOpenList;//线完成列表
        private List<UISfxObj>                  _m_sfxCubeSelectList;//抽卡飞向方块特效
        /// <summary>
        /// Collects DOTween tweens of flying effects so that _playCubeSelectSfx and _onHideWnd can
        /// stop every flight in one call.
        /// </summary>
        private TweenContainer                  _m_tweenContainer;

        /// <summary>
        /// Pool of cube item windows. Every entry of _m_mapCubeItemList came from popItem and is
        /// returned through pushBackCacheItem instead of being destroyed here.
        /// </summary>
        private GUIPuzzleMapCubeItemWndCache    _m_cacheItem;       //缓存
        private List<GUIWndPuzzleCubeItem>      _m_mapCubeItemList; //已经生成的方块缓存

        /// <summary>
        /// Shader property ids are resolved once for the class. _playCubeFirstOpenSfx writes both
        /// onto the flip effect's material.
        /// </summary>
        private static readonly int _m_shaderPro_UvRect = Shader.PropertyToID("_UVRect");    //UV shader参数
        private static readonly int _m_centerMaskRange = Shader.PropertyToID("_CenterMaskRange");

        /// <summary>
        /// Set when a roll request is sent and cleared when its reply arrives. A second tap in
        /// between only shows a tip, so no duplicate request goes out.
        /// </summary>
        private bool            _m_hasClickRoll;    //播放动画时禁止点击抽卡按钮

        /// <summary>
        /// Incremented on every show and every hide. Closures store the value when they are
        /// scheduled and compare it when they run, so a chain started before the page closed or
        /// reopened leaves the new state alone. Example: a roll starts at serial 4, the page hides
        /// mid-flight and bumps it to 5, and the select callback sees 5 != 4 and returns.
        /// </summary>
        private long _m_lOpSerialize = 0L; //打开序号 防止打开关闭动画乱序
        #endregion

        public GUIWndPuzzleVIPPage(string _monoAssetPath, string _monoObjName, Transform _parent) : base(_monoAssetPath, _monoObjName, _parent)
        {
        }

        protected override void _onShowWndMG()
        {
            // Bumped first, so any callback scheduled during the previous showing is already stale
            // before new callbacks capture the value.
            _m_lOpSerialize++;

            // The grid must exist before _refreshAll. _onRefreshCubeInfo there logs an error and
            // stops unless the item count matches the config rows.
            _initCubeMap();
            // Each message type maps to one handler. _onHideWnd removes the same set, so any
            // handler added here needs a matching unregister there.
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_VIP_SCORE_CHG,            new MsgRecAction(_onVipExpUpdate));         //VIP经验更新
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_CUBE_CHG,          new MsgRecAction(_onOpenCubeUpdate));       //方块翻开更新
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_BUFF_CHG,              new MsgRecAction(_onBuffUpdate));           //BUFF更新
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_BOX_CHG,               new MsgRecAction(_onBoxUpdate));            //宝箱更新
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_LINE_CHG,              new MsgRecAction(_onLineUpdate));           //领取条线奖励更新
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_FREE_CHG,              new MsgRecAction(_onFreeUpdate));           //免费次数更新
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_MAP_REST,                new MsgRecAction(_onResetMap));             //地图重置更新
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_BUFF_CHOOSE,              new MsgRecAction(_onBuffChoose));           //事件Buff获取生效
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_RET_VIP_EXCHANG,              new MsgRecAction(_onRetVipExchange));      //VIP经验兑换
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_FREE_TIME_DONE,             new MsgRecAction(_onFreeTimeDone));        //免费数据刷新时间完成,请求新数据
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_LINE_REWARD_SHOW,              new MsgRecAction(_onSfxLineShow));         //线完成动画开始播放
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_MAP_CLEAN_CHG,               new MsgRecAction(_onMapAllOpen));          //地图方块全部翻开
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_RET_MAP_CLEAN_REWARD,     new MsgRecAction(_onRetReceiveMapAllOpen));//领取全部翻开
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_EVENT_SFX_SHOW,             new MsgRecAction(_onSfxEventShow));        //事件Buff获取生效
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_ACTIVITY_INIT,             new MsgRecAction(_onActivityInit));        //活动初始化
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_RET_ROLL_ONE,                 new MsgRecAction(_onRollOne));              //抽单张
            ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_RET_ROLL_TEN,                 new MsgRecAction(_onRollTen));              //十连抽

            // Bag changes can alter the potion count, so all three inventory events only redraw
            // the counts.
            WinMsg.RegisterMsg(WinMsgType.eProp,                        _onBagItemChg);     //背包物品刷新
            WinMsg.RegisterMsg(WinMsgType.eAddStorePack,                _onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.eRemoveStorePack,             _onBagItemChg);

            // Assigned before _refreshAll, which reads _m_puzzleComponent for free dice, VIP
            // score, buffs and map-clean state.
            _m_puzzleComponent = ModelUtil.puzzleComponent;

            // Clears a mask that a chain may have left on when the page last closed in the middle
            // of it.
            ALUGUICommon.setGameObjEnable(goAllMask, false);
            
            // Starts the countdown timer before the refresh, and the refresh also draws the
            // countdown once right away.
            _initUpdateTask();
            _refreshAll();

            //显示动画
            if (null != _m_lineItemList)
            {
                // Line items are shown again after the refresh has set their reward states.
                foreach (var lineItem in _m_lineItemList)
                {
                    if (null != lineItem)
                    {
                        lineItem.showWnd();
                    }
                }
            }
            // Asks the server for fresh state. The replies come back as the messages registered
            // above and redraw the page.
            ModelUtil.puzzleComponent.ReqEnterPuzzle();
            // Clears the roll guard in case the page closed before a roll reply arrived.
            _m_hasClickRoll = false;
        }

        protected override void _onHideWnd()
        {
            // Invalidates every effect callback still pending from this showing.
            _m_lOpSerialize++;

            // C# delegates over the same method and target compare equal, so these new instances
            // match the ones built in _onShowWndMG if the registry compares handlers by equality.
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_VIP_SCORE_CHG, new MsgRecAction(_onVipExpUpdate));         //VIP经验更新
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_CUBE_CHG, new MsgRecAction(_onOpenCubeUpdate));     //方块翻开更新
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_BUFF_CHG, new MsgRecAction(_onBuffUpdate));              //BUFF更新
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_BOX_CHG, new MsgRecAction(_onBoxUpdate));                //宝箱更新
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_LINE_CHG, new MsgRecAction(_onLineUpdate));              //领取条线奖励更新
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_FREE_CHG, new MsgRecAction(_onFreeUpdate));              //免费次数更新
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_MAP_REST, new MsgRecAction(_onResetMap));                  //地图重置更新
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_BUFF_CHOOSE, new MsgRecAction(_onBuffChoose));              //事件Buff获取生效
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_RET_VIP_EXCHANG, new MsgRecAction(_onRetVipExchange));                  //VIP经验兑换
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_FREE_TIME_DONE, new MsgRecAction(_onFreeTimeDone));          //免费数据刷新时间完成,请求新数据
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_LINE_REWARD_SHOW, new MsgRecAction(_onSfxLineShow));            //线完成动画开始播放
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_MAP_CLEAN_CHG, new MsgRecAction(_onMapAllOpen));              //地图方块全部翻开
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_RET_MAP_CLEAN_REWARD, new MsgRecAction(_onRetReceiveMapAllOpen));      //领取全部翻开
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_EVENT_SFX_SHOW, new MsgRecAction(_onSfxEventShow));          //事件Buff获取生效
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_ACTIVITY_INIT, new MsgRecAction(_onActivityInit));          //活动初始化
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_RET_ROLL_ONE, new MsgRecAction(_onRollOne));               //抽单张
            ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_RET_ROLL_TEN, new MsgRecAction(_onRollTen));               //十连抽

            WinMsg.UnregisterMsg(WinMsgType.eProp,                          _onBagItemChg);     //背包物品刷新
            WinMsg.UnregisterMsg(WinMsgType.eAddStorePack,              _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.eRemoveStorePack,           _onBagItemChg);

            // Mask off in case a chain was running. Its remaining callbacks stop at their serial
            // check.
            ALUGUICommon.setGameObjEnable(goAllMask, false);

            // Stops the countdown timer so it no longer touches widgets while hidden.
            _discardUpdateTask();

            // Only the buff scratch list is emptied. The next _refreshBuff refills it anyway.
            if (null != _m_buffList)
            {
                _m_buffList.Clear();
            }

            if (null != _m_lineItemList)
            {
                foreach (var lineItem in _m_lineItemList)
                {
                    if (null != lineItem)
                    {
                        lineItem.hideWnd();
                    }
                }
            }

            // Effects are discarded outright rather than pooled, and each list is emptied so the
            // next showing starts with none.
            if (null != _m_sfxVipRewardList)
            {
                foreach (var sfxItem in _m_sfxVipRewardList)
                {
                    sfxItem.discard();
                }
                _m_sfxVipRewardList.Clear();
            }

            if (null != _m_sfxCubeFirstOpenList)
            {
                foreach (var sfxItem in _m_sfxCubeFirstOpenList)
                {
                    sfxItem.discard();
                }
                _m_sfxCubeFirstOpenList.Clear();
            }

            if (null != _m_sfxLineOpenList)
            {
                foreach (var sfxItem in _m_sfxLineOpenList)
                {
                    sfxItem.discard();
                }
                _m_sfxLineOpenList.Clear();
            }

            if (null != _m_sfxCubeSelectList)
            {
                foreach (var sfxItem in _m_sfxCubeSelectList)
                {
                    sfxItem.discard();
                }
                _m_sfxCubeSelectList.Clear();
            }

            if (null != _m_sfxCubeRepeatOpenList)
            {
                foreach (var sfxItem in _m_sfxCubeRepeatOpenList)
                {
                    sfxItem.discard();
                }
                _m_sfxCubeRepeatOpenList.Clear();
            }

            // Cube items go back to the pool, and _initCubeMap pops them again on the next show.
            if (null != _m_mapCubeItemList)
            {
                for (var i = 0; i < _m_mapCubeItemList.Count; ++i)
                {
                    _m_cacheItem.pushBackCacheItem(_m_mapCubeItemList[i]);
                }
                _m_mapCubeItemList.Clear();
            }

            _m_hasClickRoll = false;
            // Stops every flight still registered in the container.
            _m_tweenContainer?.killAllDoTween();
        }

        /// <summary>
        /// Releases only the textures held by the four image wrappers and keeps the wrappers
        /// themselves. _onDiscard frees the wrappers.
        /// </summary>
        protected override void _onReset()
        {
            if (_m_wBgWnd != null)
            {
                _m_wBgWnd.discardTexture();
            }

            if (_m_wIconOneWnd != null)
            {
                _m_wIconOneWnd.discardTexture();
            }

            if (_m_wIconTenWnd != null)
            {
                _m_wIconTenWnd.discardTexture();
            }

            if (_m_wIconPreviewWnd != null)
            {
                _m_wIconPreviewWnd.discardTexture();
            }
        }

        /// <summary>
        /// Full teardown: image wrappers, timer, line items, every effect list and the pooled cube
        /// items. The pool is then nulled so _onWndInitDoneMG would build a new one.
        /// </summary>
        protected override void _onDiscard()
        {
            if (_m_wBgWnd != null)
            {
                _m_wBgWnd.discard();
            }

            if (_m_wIconOneWnd != null)
            {
                _m_wIconOneWnd.discard();
            }

            if (_m_wIconTenWnd != null)
            {
                _m_wIconTenWnd.discard();
            }

            if (_m_wIconPreviewWnd != null)
            {
                _m_wIconPreviewWnd.discard();
            }

            _discardUpdateTask();

            // Unlike hide, this discards the line items and empties their list, so only a fresh
            // _onWndInitDoneMG rebuilds them.
            if (null != _m_lineItemList)
            {
                foreach (var lineItem in _m_lineItemList)
                {
                    if (null != lineItem)
                    {
                        lineItem.discard();
                    }
                }
                _m_lineItemList.Clear();
            }

            if (null != _m_buffList)
            {
                _m_buffList.Clear();
            }

            if (null != _m_sfxVipRewardList)
            {
                foreach (var sfxItem in _m_sfxVipRewardList)
                {
                    sfxItem.discard();
                }
                _m_sfxVipRewardList.Clear();
            }

            if (null != _m_sfxCubeFirstOpenList)
            {
                foreach (var sfxItem in _m_sfxCubeFirstOpenList)
                {
                    sfxItem.discard();
                }
                _m_sfxCubeFirstOpenList.Clear();
            }

            if (null != _m_sfxCubeRepeatOpenList)
            {
                foreach (var sfxItem in _m_sfxCubeRepeatOpenList)
                {
                    sfxItem.discard();
                }
                _m_sfxCubeRepeatOpenList.Clear();
            }

            if (null != _m_sfxLineOpenList)
            {
                foreach (var sfxItem in _m_sfxLineOpenList)
                {
                    sfxItem.discard();
                }
                _m_sfxLineOpenList.Clear();
            }

            if (null != _m_sfxCubeSelectList)
            {
                foreach (var sfxItem in _m_sfxCubeSelectList)
                {
                    sfxItem.discard();
                }
                _m_sfxCubeSelectList.Clear();
            }

            // Items are returned to the pool before the pool itself is discarded below.
            if (null != _m_mapCubeItemList)
            {
                for (var i = 0; i < _m_mapCubeItemList.Count; ++i)
                {
                    _m_cacheItem.pushBackCacheItem(_m_mapCubeItemList[i]);
                }
                _m_mapCubeItemList.Clear();
            }

            _m_cacheItem?.discard();
            // With the field nulled, the null check in _onWndInitDoneMG creates a fresh pool if
            // the window is initialised again.
            _m_cacheItem = null;
        }

        protected override void _onWndInitDoneMG()
        {
            // Base initialisation runs first so that wnd is ready to answer the property lookups
            // below.
            base._onWndInitDoneMG();

            // Each widget is fetched by its property name. A missing name or a wrong type leaves
            // null through the as cast, which is why later code checks most of these before use.
            btnBox = wnd.GetSingleProperty("btnBox") as GameObject;
            btnBuffGod = wnd.GetSingleProperty("btnBuffGod") as GameObject;
            btnBuffLuck = wnd.GetSingleProperty("btnBuffLuck") as GameObject;
            btnBuffSelect = wnd.GetSingleProperty("btnBuffSelect") as GameObject;
            mapParent = wnd.GetSingleProperty("mapParent") as RectTransform;
            btnOne = wnd.GetSingleProperty("btnOne") as GameObject;
            btnTen = wnd.GetSingleProperty("btnTen") as GameObject;
            btnVip = wnd.GetSingleProperty("btnVip") as GameObject;
            btnPre = wnd.GetSingleProperty("btnPre") as GameObject;

            txtBoxTime = wnd.GetSingleProperty("txtBoxTime") as TextEx;
            txtBoxCount = wnd.GetSingleProperty("txtBoxCount") as TextEx;
            goBoxShow = wnd.GetSingleProperty("goBoxShow") as GameObject;

            txtOneRollCount = wnd.GetSingleProperty("txtOneRollCount") as TextEx;
            txtTenRollCount = wnd.GetSingleProperty("txtTenRollCount") as TextEx;
            imgOneRoll = wnd.GetSingleProperty("imgOneRoll") as Image;
            imgTenRoll = wnd.GetSingleProperty("imgTenRoll") as Image;

            txtVipExpCount = wnd.GetSingleProperty("txtVipExpCount") as TextEx;
            txtVipCount = wnd.GetSingleProperty("txtVipCount") as TextEx;
            vipSlider = wnd.GetSingleProperty("vipSlider") as Image;
            goVipEnoughShow = wnd.GetSingleProperty("goVipEnoughShow") as GameObject;

            bgImg = wnd.GetSingleProperty("bgImg") as GUIMonoRawImage;

            goResetShow = wnd.GetSingleProperty("goResetShow") as GameObject;
            btnResetHero = wnd.GetSingleProperty("btnResetHero") as GameObject;

            txtTenDesc = wnd.GetSingleProperty("txtTenDesc") as TextEx;
            txtVIPDesc = wnd.GetSingleProperty("txtVIPDesc") as TextEx;

            sfxVipRewardParent = wnd.GetSingleProperty("sfxVipRewardParent") as RectTransform;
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

            btnVipTip = wnd.GetSingleProperty("btnVipTip") as GameObject;

            // Array properties are fetched with an explicit element type and cast to the typed
            // array.
            goLineReward = (GUIMonoSkin[])wnd.GetMultipleProperty("goLineReward", typeof(GUIMonoSkin));
            mapCleanHide = (GameObject[])wnd.GetMultipleProperty("mapCleanHide", typeof(GameObject));
            mapCleanShow = (GameObject[])wnd.GetMultipleProperty("mapCleanShow", typeof(GameObject));
            goCanReceiveMapReward = (GameObject[])wnd.GetMultipleProperty("goCanReceiveMapReward", typeof(GameObject));

            // Numeric settings come from the window's properties, so effect ids and timings are
            // set on the prefab data rather than here.
            sfxVipRewardId = wnd.GetSingleIntProperty("sfxVipRewardId");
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

            // All effect lists and the tween container are created once per window, so later
            // handlers can use them after this point.
            _m_mapCubeItemList = new List<GUIWndPuzzleCubeItem>();
            _m_lineItemList = new List<GUIWndPuzzleLineItem>();
            _m_sfxVipRewardList = new List<UISfxObj>();
            _m_sfxCubeFirstOpenList = new List<UISfxObj>();
            _m_sfxCubeRepeatOpenList = new List<UISfxObj>();
            _m_sfxLineOpenList = new List<UISfxObj>();
            _m_sfxCubeSelectList = new List<UISfxObj>();
            _m_tweenContainer = new TweenContainer();

            // A wrapper exists only when its widget was bound. Later code checks the wrapper, not
            // the widget, before setting textures.
            if (null != imgOneRoll)
            {
                _m_wIconOneWnd = new GuiWndSprite(imgOneRoll);
            }

            if (null != imgTenRoll)
            {
                _m_wIconTenWnd = new GuiWndSprite(imgTenRoll);
            }

            if (null != imgRewardPreview)
            {
                _m_wIconPreviewWnd = new GuiWndSprite(imgRewardPreview);
            }

            if (null != bgImg)
            {
                _m_wBgWnd = new GGuiWndTexture(bgImg);
            }

            // Null entries are skipped, so _m_lineItemList can be shorter than goLineReward.
            if (null != goLineReward)
            {
                foreach (var v in goLineReward)
                {
                    if (null == v)
                    {
                        continue;
                    }

                    var lineItem = new GUIWndPuzzleLineItem(v);
                    lineItem.showWnd();
                    _m_lineItemList.Add(lineItem);
                }
            }

            // The pool is built only when none exists, with prefabCubeItem as the template for new
            // items.
            if (null == _m_cacheItem)
            {
                _m_cacheItem = new GUIPuzzleMapCubeItemWndCache(3, 100);
                _m_cacheItem.init(prefabCubeItem);
            }

            // Wires every button to its handler below. All clicks come in through these
            // registrations.
            MGUtil.combineBtnClick(btnBox, _onClickBox, false);
            MGUtil.combineBtnClick(btnBuffGod, _onClickBuffGod, false);
            MGUtil.combineBtnClick(btnBuffLuck, _onClickBuffLuck, false);
            MGUtil.combineBtnClick(btnBuffSelect, _onClickBuffSelect, false);
            MGUtil.combineBtnClick(btnOne, _onClickOne, false);
            MGUtil.combineBtnClick(btnTen, _onClickTen, false);
            MGUtil.combineBtnClick(btnVip, _onClickVip, false);
            MGUtil.combineBtnClick(btnPre, _onClickPre, false);
            MGUtil.combineBtnClick(btnResetHero, _onClickResetHero, false);
            MGUtil.combineBtnClick(btnTreasurePreview, _onClickMapPre, false);
            MGUtil.combineBtnClick(btnMapCleanReward, _onClickMapCleanBox, false);
            MGUtil.combineBtnClick(btnVipTip, _onClickVipTip, false);

            // The buff list is created last. _refreshBuff fills it on each refresh.
            _m_buffList = new List<PuzzleBuffInfo>();
        }

        private void _initCubeMap()
        {
            // Existing items go back to the pool before the rebuild. Otherwise repeated calls, on
            // show and on activity init, would stack duplicate items under mapParent.
            if (null != _m_mapCubeItemList)
            {
                for (var i = 0; i < _m_mapCubeItemList.Count; ++i)
                {
                    _m_cacheItem.pushBackCacheItem(_m_mapCubeItemList[i]);
                }
                _m_mapCubeItemList.Clear();
            }

            // Without map config for the current map the grid stays empty and an error is logged.
            var puzzleMapRefObj = ModelUtil.puzzleComponent.getPuzzleMapRefObj();
            if (null == puzzleMapRefObj)
            {
                Debug.LogError("没有当前地图数据");
                return;
            }

            // Config rows for the current map id are collected into a fresh list.
            var puzzleCubeMapRefObjList = new List<PuzzleCubeMapRefObj>();
            HotfixRefdataCoreMgr.instance.getPuzzleCubeMapRefObjList(ModelUtil.puzzleComponent.getMapId(), puzzleCubeMapRefObjList);

            // Each cube row is paired with icon_list at the same index, so the counts must match.
            // On a mismatch the grid stays empty and the error is logged.
            if (puzzleMapRefObj.icon_list.Count != puzzleCubeMapRefObjList.Count)
            {
                Debug.LogError("森林活动uiicon配置错误");
                return;
            }

            for (var i = 0; i < puzzleCubeMapRefObjList.Count; ++i)
            {
                var puzzlecubeMapRefObj = puzzleCubeMapRefObjList[i];
                // One pooled item per config row, added to the list in config order.
                var itemWnd = _m_cacheItem.popItem();
                _m_mapCubeItemList.Add(itemWnd);

                // Reparents the item and resets its position and scale, so a pooled item is placed
                // the same way as a new one.
                itemWnd.rectTransform.SetParent(mapParent);
                itemWnd.rectTransform.localPosition = Vector3.zero;
                itemWnd.rectTransform.localScale = Vector3.one;
                var itemGameObj = itemWnd.getGameObj();
                if (null != itemGameObj && null != itemGameObj.transform)
                {
                    // Moving each item to the last sibling keeps child order equal to config
                    // order: row 0 first, then row 1, and so on.
                    itemGameObj.transform.SetAsLastSibling();
                }
                itemWnd.showWnd();

                // The item receives its config row and the icon at the same index.
                itemWnd.setInfo(puzzlecubeMapRefObj, puzzleMapRefObj.icon_list[i]);
            }
        }

        private void _onBagItemChg(object[] _params)
        {
            // Potion counts and roll labels are the only things that depend on the bag.
            _refreshInfo();
        }

        private void _onClickBox(GameObject _go)
        {
            // A box is ready once box.cdMs minus the whole seconds of Time.realtimeSinceStartup is
            // zero or below. A ready box is claimed by request. Otherwise the box window opens. No
            // box means the tap does nothing.
            var box = ModelUtil.puzzleComponent.getFirstBox();
            if (null == box)
            {
                return;
            }

            //宝箱已经冷却结束
            if (box.cdMs - (long)Time.realtimeSinceStartup <= 0)
            {
                ModelUtil.puzzleComponent.ReqTakeTreasureBox(box.instanceId);
                return;
            }

            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_puzzle_box", EALUIWndLayer.ELayer_TopMost));
        }

        private void _onClickBuffGod(GameObject _go)
        {
            // The buff buttons only queue info windows. Which buttons are visible is decided by
            // _refreshBuff.
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_puzzle_double_buff", EALUIWndLayer.ELayer_TopMost));
        }

        private void _onClickBuffLuck(GameObject _go)
        {
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_puzzle_buff_luck", EALUIWndLayer.ELayer_Mid));
        }

        private void _onClickBuffSelect(GameObject _go)
        {
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_puzzle_buff_select", EALUIWndLayer.ELayer_Mid));
        }

        private void _onRefreshCubeInfo()
        {
            // Re-applies config to the existing items without returning them to the pool.
            if (null != _m_mapCubeItemList)
            {
                var puzzleMapRefObj = ModelUtil.puzzleComponent.getPuzzleMapRefObj();
                if (null == puzzleMapRefObj)
                {
                    Debug.LogError("没有当前地图数据");
                    return;
                }

                var puzzleCubeMapRefObjList = new List<PuzzleCubeMapRefObj>();
                HotfixRefdataCoreMgr.instance.getPuzzleCubeMapRefObjList(ModelUtil.puzzleComponent.getMapId(), puzzleCubeMapRefObjList);

                // All three counts must agree, for example 25 items, 25 cube rows and 25 icons.
                // Any difference logs an error and leaves the items unchanged.
                if (_m_mapCubeItemList.Count != puzzleCubeMapRefObjList.Count ||
                    puzzleMapRefObj.icon_list.Count != _m_mapCubeItemList.Count)
                {
                    Debug.LogError("森林活动ui配置错误");
                    return;
                }

                for (var i = 0; i < _m_mapCubeItemList.Count; ++i)
                {
                    // Index i pairs an item, a cube row and an icon, so this relies on
                    // _initCubeMap having built items in config order.
                    _m_mapCubeItemList[i].setInfo(puzzleCubeMapRefObjList[i], puzzleMapRefObj.icon_list[i]);
                }
            }
        }

        private void _onClickOne(GameObject _go)
        {
            // A roll is still waiting for its reply, so only the tip is shown.
            if (_m_hasClickRoll)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_puzzle_weak_network_crack_tip");
                return;
            }

            // Free dice are checked first, and any non-zero count sends a free roll without
            // checking potions.
            if (_m_puzzleComponent.getFreeDice() != 0)
            {
                _m_puzzleComponent.ReqRollOne();
                _m_hasClickRoll = true;
                return;
            }

            // Otherwise one potion_item is required. With neither free dice nor a potion, the tap
            // sends nothing.
            if (NPGCommon.isItemEnough(HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.potion_item, 1))
            {
                _m_hasClickRoll = true;
                _m_puzzleComponent.ReqRollOne();
            }
        }

        private void _onClickTen(GameObject _go)
        {
            // Same guard as the single roll.
            if (_m_hasClickRoll)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_puzzle_weak_network_crack_tip");
                return;
            }

            // No free path here: the ten roll needs batch_crack potion items in the bag.
            if (NPGCommon.isItemEnough(HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.potion_item,
                    HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.batch_crack))
            {
                _m_hasClickRoll = true;
                _m_puzzleComponent.ReqRollTen();
            }
        }

        private void _onClickVip(GameObject _go)
        {
            //如果vip积分已经足够
            if (_m_puzzleComponent.getVipScore() >= HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.vip_exp)
            {
                // Reached when the score is at least vip_exp. The reply arrives as
                // PUZZLE_RET_VIP_EXCHANG and plays reward effects in _onRetVipExchange.
                _m_puzzleComponent.ReqTakePotion();
                return;
            }

            // Otherwise the tap falls back to the shortfall route of prop item 12 through its
            // uniform item record. Nothing happens if that lookup returns null.
            var item = WCGSingleton<UniformItemSqliteAssistant>.instance.getUnifromItem(CommonEnum.EItemType.PROP, 12L);
            if (null != item)
            {
                item.dealNotEnougthGoto();
            }
        }

        private void _onClickResetHero(GameObject _go)
        {
            // Hides the in-progress marker that _onResetMap turned on and redraws the whole page
            // for the new map.
            ALUGUICommon.setGameObjEnable(goResetShow, false);
            _refreshAll();

            // Whatever texture bgImg holds at this point is given to the reset effect's
            // "curlypaper" renderer as _MainTex.
            Texture textureOld = null;
            if (null != bgImg)
            {
                textureOld = bgImg.texture;
            }
            // Input stays blocked until the reset effect reports it is done.
            ALUGUICommon.setGameObjEnable(goAllMask, true);
            UISfxMgr.instance.playUISfx(sfxResetMapId, sfxResetMapParent, _uiSfxObj =>
            {
                // If the effect object, its mono, the "curlypaper" child, the renderer or its
                // material is missing, the texture setup is skipped.
                if (null == _uiSfxObj || null == _uiSfxObj.sfxMono || null == _uiSfxObj.sfxMono.gameObject)
                {
                    return;
                }
                var paperTrans = _uiSfxObj.sfxMono.gameObject.transform.Find("curlypaper");
                if (null == paperTrans || paperTrans.gameObject == null)
                {
                    return;
                }
                var paperRenderer = paperTrans.GetComponent<Renderer>();
                if (null == paperRenderer || null == paperRenderer.material)
                {
                    return;
                }

                paperRenderer.material.SetTexture("_MainTex", textureOld);

                // The effect object is hidden and then setGoEnable is called, the same two steps
                // used after the cube flip setup.
                ALUGUICommon.setGameObjEnable(_uiSfxObj.sfxMono.gameObject, false);
                _uiSfxObj.setGoEnable();
            }, () =>
            {
                // The done callback releases input.
                ALUGUICommon.setGameObjEnable(goAllMask, false);
            });
        }

        private void _onClickPre(GameObject _go)
        {
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_puzzle_basics_reward", EALUIWndLayer.ELayer_TopMost));
        }

        private void _onClickMapPre(GameObject _go)
        {
            // Once the map is clean the preview window is not opened, and a tip is shown instead.
            if (ModelUtil.puzzleComponent.getIsMapClean())
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#2_puzzle_TreasureAllCrack_tip");
                return;
            }
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_puzzle_basics_reward", EALUIWndLayer.ELayer_TopMost));
        }

        private void _onClickMapCleanBox(GameObject _go)
        {
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_puzzle_discover_treasure", EALUIWndLayer.ELayer_TopMost));
        }

        private void _onClickVipTip(GameObject _go)
        {
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_puzzle_vip_page_tip", EALUIWndLayer.ELayer_Mid));
        }

        /**初始化更新任务*/
        private void _initUpdateTask()
        {
            // Any old timer is discarded first, so repeated shows never run two countdowns.
            _discardUpdateTask();

            // The timer is made only when the window object exists.
            if (null != wnd)
            {
                _m_refreshBoxTimerTask = NPMonoTaskTimerAction.makeFrameTask(_refreshBoxTask, 1.0f);
            }
        }

        /**废弃更新任务*/
        private void _discardUpdateTask()
        {
            // Safe to call with no timer. The field is always nulled afterwards.
            if (null != _m_refreshBoxTimerTask)
                _m_refreshBoxTimerTask.discard();
            _m_refreshBoxTimerTask = null;
        }

        /**更新任务 每帧更新宝箱时间*/
        private void _refreshBoxTask()
        {
            // Timer body, also called by _refreshBox. With no box it leaves the labels as they
            // are.
            var box = ModelUtil.puzzleComponent.getFirstBox();
            if (null == box)
            {
                return;
            }

            //宝箱已经冷却结束
            if (box.cdMs - (long)Time.realtimeSinceStartup <= 0)
            {
                // Ready: the glow is shown and the label switches to the translated claim text.
                ALUGUICommon.setGameObjEnable(goBoxShow, true);
                ALUGUICommon.setLabelTxt(txtBoxTime, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_click_gain"));
            }
            else
            {
                // Still cooling: the glow is hidden and the label shows the remaining difference
                // formatted by SecondsToTime_hms.
                ALUGUICommon.setGameObjEnable(goBoxShow, false);
                ALUGUICommon.setLabelTxt(txtBoxTime, WCGSingleton<TextTranslate>.instance.getLanguage(TimeUtil.SecondsToTime_hms(box.cdMs - (long)Time.realtimeSinceStartup)));
            }
        }

        /**刷新所有信息*/
        private void _refreshAll()
        {
            // Order matters: _onRefreshCubeInfo updates item data before _refreshMapCube sets open
            // states from that data, and _refreshLineBtn then reads the opened set to mark lines.
            _refreshBox();
            _refreshBuff();
            _refreshInfo();
            _onRefreshCubeInfo();
            _refreshMapCube();
            _refreshLineBtn();
            // The background follows the current map's config. It is skipped when either the
            // wrapper or the config is missing.
            var refObj = ModelUtil.puzzleComponent.getPuzzleMapRefObj();
            if (null != _m_wBgWnd && null != refObj)
            {
                //背景图片
                _m_wBgWnd.setTexture(refObj.bg_image);
                _m_wBgWnd.showWnd();
            }
            // Both descriptions are formatted with batch_crack and vip_exp, so the text follows
            // the config values.
            ALUGUICommon.setLabelTxt(txtTenDesc, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_crack_five_times", HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.batch_crack));
            ALUGUICommon.setLabelTxt(txtVIPDesc, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_achievement", HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.vip_exp));

            // The reward marker shows only while the map is clean and its reward is unclaimed. If
            // either condition fails, it is hidden.
            if (_m_puzzleComponent.getIsMapClean() &&
                !_m_puzzleComponent.getIsGainMapCleanReward())
            {
                ALUGUICommon.setGameObjEnable(goCanReceiveMapReward, true);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(goCanReceiveMapReward, false);
            }
        }

        /**刷新宝箱信息*/
        private void _refreshBox()
        {
            // With no box the whole box button is hidden.
            var box = ModelUtil.puzzleComponent.getFirstBox();
            if (null == box)
            {
                //不显示宝箱信息
                ALUGUICommon.setGameObjEnable(btnBox, false);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(btnBox, true);
                // The count and the ready glow are set here, and the call below sets the time
                // label.
                ALUGUICommon.setLabelTxt(txtBoxCount, ModelUtil.puzzleComponent.getBoxCount());
                ALUGUICommon.setGameObjEnable(goBoxShow, box.cdMs - (long)Time.realtimeSinceStartup <= 0);
            }
            // Runs the timer body right away so the label is correct without waiting for the first
            // tick.
            _refreshBoxTask();
        }

        /**刷新BUFF信息*/
        private void _refreshBuff()
        {
            if (null != _m_buffList)
            {
                _m_buffList.Clear();
            }
            // Refills from the component, hides all three buttons, then re-enables one per buff
            // type present. A repeated type enables the same button again, and other types show
            // nothing.
            _m_puzzleComponent.AddRangeBuffList(_m_buffList);

            //全部隐藏
            ALUGUICommon.setGameObjEnable(btnBuffGod, false);
            ALUGUICommon.setGameObjEnable(btnBuffLuck, false);
            ALUGUICommon.setGameObjEnable(btnBuffSelect, false);

            foreach (var buffInfo in _m_buffList)
            {
                if (null != buffInfo)
                {
                    // Only DOUBLE, ADD_WEIGHT and EXCLUDE_ITEM have buttons here.
                    switch (buffInfo.buffType)
                    {
                        case EPuzzleBuffType.DOUBLE:
                        {
                            ALUGUICommon.setGameObjEnable(btnBuffGod, true);
                            break;
                        }
                        case EPuzzleBuffType.ADD_WEIGHT:
                        {
                            ALUGUICommon.setGameObjEnable(btnBuffLuck, true);
                            break;
                        }
                        case EPuzzleBuffType.EXCLUDE_ITEM:
                        {
                            ALUGUICommon.setGameObjEnable(btnBuffSelect, true);
                            break;
                        }
                    }
                }
            }
        }

        /**刷新单次遍历卡牌信息*/
        private void _refreshInfo()
        {
            if (_m_puzzleComponent.getFreeDice() > 0)
            {
                // Free dice take priority, and the single-roll label then shows the translated
                // free text.
                ALUGUICommon.setLabelTxt(txtOneRollCount,
                    WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_btn_free"));
            }
            else
            {
                // Without free dice the single-roll label reads owned/1, for example 3 potions
                // shows "3/1". The ten-roll label below always reads owned/batch_crack.
                ALUGUICommon.setLabelTxt(txtOneRollCount,
                    NPGCommon.getItemCount(HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.potion_item) + "/" +
                    1);
            }
            ALUGUICommon.setLabelTxt(txtTenRollCount,
                NPGCommon.getItemCount(HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.potion_item) + "/" +
                HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.batch_crack);
            // The VIP label shows raw score over the per-exchange cost vip_exp.
            ALUGUICommon.setLabelTxt(txtVipExpCount, _m_puzzleComponent.getVipScore() + "/" + HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.vip_exp);

            // Number of exchanges the score covers. With integer operands, 250 / 100 gives 2. Any
            // positive count fills the bar completely and shows the count with the ready marker.
            var vipCount = _m_puzzleComponent.getVipScore() / HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.vip_exp;
            if (vipCount > 0)
            {
                ALUGUICommon.setGameObjEnable(txtVipCount, true);
                ALUGUICommon.setLabelTxt(txtVipCount, vipCount);
                ALUGUICommon.setGameObjEnable(goVipEnoughShow, true);

                if (null != vipSlider && null != vipSlider.material)
                {
                    vipSlider.material.SetFloat("_FillValue", 1.0f);
                }
            }
            else
            {
                ALUGUICommon.setGameObjEnable(txtVipCount, false);
                ALUGUICommon.setGameObjEnable(goVipEnoughShow, false);

                if (null != vipSlider && null != vipSlider.material)
                {
                    // Below one exchange the bar shows progress: a score of 40 against 100 sets
                    // _FillValue to 0.4. The 1.0f keeps the division fractional.
                    vipSlider.material.SetFloat("_FillValue", _m_puzzleComponent.getVipScore() * 1.0f/HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.vip_exp);
                }
            }

            // Both roll buttons show the potion item's icon.
            if (null != _m_wIconOneWnd)
            {
                //长图不需要设置包
                _m_wIconOneWnd.setTexture(NPGCommon.getItemIcon(HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.potion_item));
                _m_wIconOneWnd.showWnd();
            }

            if (null != _m_wIconTenWnd)
            {
                //长图不需要设置包
                _m_wIconTenWnd.setTexture(NPGCommon.getItemIcon(HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.potion_item));
                _m_wIconTenWnd.showWnd();
            }

            if (null != _m_wIconPreviewWnd)
            {
                // The preview icon comes straight from config open_all_show_icon.
                _m_wIconPreviewWnd.setTexture(HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.open_all_show_icon);
                _m_wIconPreviewWnd.showWnd();
            }

            // The two groups are always set opposite each other: cleaning the map hides one set
            // and shows the other.
            if (_m_puzzleComponent.getIsMapClean())
            {
                ALUGUICommon.setGameObjEnable(mapCleanHide, false);
                ALUGUICommon.setGameObjEnable(mapCleanShow, true);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(mapCleanHide, true);
                ALUGUICommon.setGameObjEnable(mapCleanShow, false);
            }
        }

        /**刷新迷宫方块*/
        private void _refreshMapCube()
        {
            if (null == _m_mapCubeItemList)
            {
                return;
            }

            foreach (var itemWnd in _m_mapCubeItemList)
            {
                if (null != itemWnd)
                {
                    // Open state uses each item's cuebIndex against the component's opened set.
                    // getCubeItemWnd, by contrast, matches on cuebId.
                    if (ModelUtil.puzzleComponent.ContainsCubeIndex(itemWnd.cuebIndex))
                    {
                        itemWnd.setIsOpen(true);
                    }
                    else
                    {
                        itemWnd.setIsOpen(false);
                    }
                }
            }
        }

        /**刷新按钮信息*/
        private void _refreshLineBtn()
        {
            if (null == _m_lineItemList)
            {
                return;
            }

            foreach (var lineItemWnd in _m_lineItemList)
            {
                if (null != lineItemWnd)
                {
                    //如果线奖励已经领取
                    if (ModelUtil.puzzleComponent.ContainsLineId(lineItemWnd.getLineId()))
                    {
                        // A claimed line is marked received whatever the state of its cubes.
                        lineItemWnd.setIsReceive(ELineRewardType.RECEIVEED);
                        continue;
                    }

                    // A line with no config or no cube list keeps whatever state it already had.
                    var lineRefObj = lineItemWnd.getRefInfo();
                    if (null == lineRefObj || null == lineRefObj.cube_list)
                    {
                        continue;
                    }
                    // Starts true, so a line with an empty cube_list counts as receivable. The
                    // first unopened cube turns it false and stops the scan.
                    var isCanReceive = true;
                    foreach (var cuebId in lineRefObj.cube_list)
                    {
                        //这个方块没有被打开
                        if (!ModelUtil.puzzleComponent.ContainsCubeIndex(cuebId))
                        {
                            isCanReceive = false;
                            break;
                        }
                    }

                    if (isCanReceive)
                    {
                        lineItemWnd.setIsReceive(ELineRewardType.CAN_RECEIVE);
                    }
                    else
                    {
                        lineItemWnd.setIsReceive(ELineRewardType.NORMAL);
                    }
                }
            }
        }

        /**VIP经验更新*/
        private void _onVipExpUpdate(object[] _args)
        {
            // VIP score changes only affect the counts and the bar.
            _refreshInfo();
        }

        /**方块翻开更新*/
        private void _onOpenCubeUpdate(object[] _args)
        {
        }

        /**BUFF更新*/
        private void _onBuffUpdate(object[] _args)
        {
            // Only buff button visibility depends on buffs.
            _refreshBuff();
        }

        /**宝箱更新*/
        private void _onBoxUpdate(object[] _args)
        {
            // Redraws the box button, count, glow and time label.
            _refreshBox();
        }

        /**线奖励更新*/
        private void _onLineUpdate(object[] _args)
        {
            // Re-evaluates every line's reward state.
            _refreshLineBtn();
        }

        /**免费次数更新*/
        private void _onFreeUpdate(object[] _args)
        {
            // Free dice change the single-roll label.
            _refreshInfo();
        }

        /**发送地图重置更新*/
        private void _onResetMap(object[] _args)
        {
            //标记进行中
            ALUGUICommon.setGameObjEnable(goResetShow, true);
            // The in-progress marker stays on until the reset button handler hides it. The crack
            // log is requested alongside.
            ModelUtil.puzzleComponent.ReqPuzzleCrackLog();
        }

        /**收到buff效果消息，进行提示*/
        private void _onBuffChoose(object[] _args)
        {
            // Only a tip is shown. Buff buttons change through PUZZLE_ON_BUFF_CHG.
            GUIAddSceneCenterTip.instance.showTextTranslate("#1_puzzle_buff_select_suc");
        }

        private void _onRetVipExchange(object[] _args)
        {
            if(null == _args)
            {
                return;
            }
            // Expects the reply message as the first argument. A reply that is not that type, or
            // one with zero potions, plays nothing.
            GS2GC_204_009_RetTakePotion take = _args[0] as GS2GC_204_009_RetTakePotion;
            if (null == take||take.getPotionCount()==0)
            {
                return;
            }
            // Needs a positive effect id, a parent and the list. If any is missing, no effect
            // plays.
            if (sfxVipRewardId > 0 && null != sfxVipRewardParent && null != _m_sfxVipRewardList)
            {
                // Effects from an earlier exchange are discarded before the new batch.
                if (_m_sfxVipRewardList.Count > 0)
                {
                    foreach (var v in _m_sfxVipRewardList)
                    {
                        if (null == v)
                        {
                            continue;
                        }
                        v.discard();
                    }
                    _m_sfxVipRewardList.Clear();
                }
                // One effect per potion, capped at ten and staggered by 0.2 s. Three potions start
                // at 0, 0.2 and 0.4 s, and twenty-five potions play only ten, the last at 1.8 s.
                var waitSfxCount = take.getPotionCount();
                if(waitSfxCount>10)
                {
                    waitSfxCount = 10;
                }
                for(int i=0;i< waitSfxCount;i++)
                {
                    MGTask.doInUpdate(() => {
                        UISfxMgr.instance.playUISfx(sfxVipRewardId, sfxVipRewardParent, _uiSfxObj =>
                        {
                            if (null == _uiSfxObj)
                            {
                                return;
                            }
                            // Each loaded effect is kept so the next exchange, hide or discard can
                            // release it.
                            _m_sfxVipRewardList.Add(_uiSfxObj);
                        });
                    }, i * 0.2f);
                }
            }
        }

        private void _onRollOne(object[] _args)
        {
            // The mask goes on first. The invalid-reply and error paths below turn it off again,
            // and the normal path clears it only when the effect chain ends.
            ALUGUICommon.setGameObjEnable(goAllMask, true);
            // A reply has arrived, so another roll may be sent.
            _m_hasClickRoll = false;
            // The crack log is requested on every reply, before the reply is checked.
            ModelUtil.puzzleComponent.ReqPuzzleCrackLog();
            if (null == _args)
            {
                return;
            }
            var rollOneMsg = _args[0] as GS2GC_204_002_RetRollOne;
            if (rollOneMsg == null || rollOneMsg.getResult() == null)
            {
                ALUGUICommon.setGameObjEnable(goAllMask, false);
                return;
            }

            if (rollOneMsg.getErrCode() != 0)
            {
                // A non-zero error code shows the matching error text and plays no effects.
                GUIAddSceneCenterTip.instance.showErrorInfo(rollOneMsg.getErrCode());
                ALUGUICommon.setGameObjEnable(goAllMask, false);
                return;
            }

            var oneRoleResult = rollOneMsg.getResult();

            // The single cube goes into a list so the shared effect players take the same input as
            // a ten roll.
            var idList = new List<long>()
            {
                oneRoleResult.getCubeId()
            };

            // First open of this cube: the grid is redrawn only after the select flight lands, so
            // the cube flips open under the arriving effect.
            if (oneRoleResult.getIsFirstOpenMap())
            {
                var tmpSerialize = _m_lOpSerialize;

                //大于0个动画播完后执行
                var stepCounter = new ALStepCounter();
                // One step, finished by the flip effect's done callback. When it completes, the
                // mask comes off and the reward window is queued with this one result.
                stepCounter.chgTotalStepCount(1);
                stepCounter.regAllDoneDelegate(() =>
                {
                    if (tmpSerialize != _m_lOpSerialize)
                    {
                        return;
                    }
                    ALUGUICommon.setGameObjEnable(goAllMask, false);
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d",
                    "win_puzzle_continuous_get_reward", EALUIWndLayer.ELayer_Mid,
                    new List<Puzzle_OneRoleResult>{oneRoleResult}));
                });

                if (null != btnOne)
                {
                    _playCubeSelectSfx(btnOne.transform, idList, () =>
                    {
                        if (_m_lOpSerialize != tmpSerialize)
                        {
                            return;
                        }
                        // Flight finished, so the opened set is applied to the grid now.
                        _refreshMapCube();
                        _playCubeFirstOpenSfx(idList, () => { stepCounter.addDoneStepCount(); });
                    });
                }
            }
            else
            {
                // Repeat open: the cube is already open, so the grid is redrawn at once and only
                // the repeat effect plays after the flight.
                _refreshMapCube();
                var tmpSerialize = _m_lOpSerialize;
                if (null != btnOne)
                {
                    _playCubeSelectSfx(btnOne.transform, idList, () =>
                    {
                        if (_m_lOpSerialize != tmpSerialize)
                        {
                            return;
                        }
                        _playCubeRepeatOpenSfx(idList, () =>
                        {
                            // The mask is released before the serial check, so even a stale chain
                            // gives input back. Only the reward window depends on the serial.
                            ALUGUICommon.setGameObjEnable(goAllMask, false);
                            if (_m_lOpSerialize != tmpSerialize)
                            {
                                return;
                            }
                            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d",
                            "win_puzzle_continuous_get_reward", EALUIWndLayer.ELayer_Mid,
                            new List<Puzzle_OneRoleResult>{oneRoleResult}));
                        });
                    });
                }
            }
        }

        private void _onRollTen(object[] _args)
        {
            ALUGUICommon.setGameObjEnable(goAllMask, true);
            _m_hasClickRoll = false;
            ModelUtil.puzzleComponent.ReqPuzzleCrackLog();
            if (null == _args)
            {
                return;
            }
            var rollTenMsg = _args[0] as GS2GC_204_003_RetRolTen;
            if (rollTenMsg == null || rollTenMsg.getResultList() == null)
            {
                ALUGUICommon.setGameObjEnable(goAllMask, false);
                return;
            }

            // Same error handling as the single roll.
            if (rollTenMsg.getErrCode() != 0)
            {
                GUIAddSceneCenterTip.instance.showErrorInfo(rollTenMsg.getErrCode());
                ALUGUICommon.setGameObjEnable(goAllMask, false);
                return;
            }

            var oneRoleResult = rollTenMsg.getResultList();
            var firstOpenIdList = new List<long>();
            var repeatOpenIdList = new List<long>();
            var idList = new List<long>();
            // Results are split by the first-open flag, and idList keeps every id in reply order
            // for the select flights. For 10 results with 3 first opens, the lists hold 3, 7 and
            // 10 ids.
            foreach (var result in oneRoleResult)
            {
                if (result.getIsFirstOpenMap())
                {
                    firstOpenIdList.Add(result.getCubeId());
                }
                else
                {
                    repeatOpenIdList.Add(result.getCubeId());
                }
                idList.Add(result.getCubeId());
            }

            // The first-open path runs when at least one cube is new. Otherwise every result is a
            // repeat and the simpler path below runs.
            if (firstOpenIdList.Count > 0)
            {
                //首次翻牌列表
                var tmpSerialize = _m_lOpSerialize;
                //大于0个动画播完后执行
                var stepCounter = new ALStepCounter();
                // Two steps: one for the first-open batch and one for the repeat batch. Both
                // players call done at once on an empty list, so 10 first opens and 0 repeats
                // still reach two.
                stepCounter.chgTotalStepCount(2);
                stepCounter.regAllDoneDelegate(() =>
                {
                    if (_m_lOpSerialize != tmpSerialize)
                    {
                        return;
                    }
                    ALUGUICommon.setGameObjEnable(goAllMask, false);
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d",
                        "win_puzzle_continuous_get_reward", EALUIWndLayer.ELayer_Mid, oneRoleResult));
                });

                if (null != btnTen)
                {
                    _playCubeSelectSfx(btnTen.transform, idList, () =>
                    {
                        if (_m_lOpSerialize != tmpSerialize)
                        {
                            return;
                        }
                        // Redrawn only after every select flight has landed, because the select
                        // done fires after the last flight.
                        _refreshMapCube();
                        _playCubeFirstOpenSfx(firstOpenIdList, () =>
                        {
                            if (_m_lOpSerialize != tmpSerialize)
                            {
                                return;
                            }
                            stepCounter.addDoneStepCount();
                        });
                        _playCubeRepeatOpenSfx(repeatOpenIdList, () =>
                        {
                            if (_m_lOpSerialize != tmpSerialize)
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
                // No cube is new, so the grid can be redrawn before the flights.
                _refreshMapCube();
                var tmpSerialize = _m_lOpSerialize;
                if (null != btnTen)
                {
                    _playCubeSelectSfx(btnTen.transform, idList, () =>
                    {
                        if (_m_lOpSerialize != tmpSerialize)
                        {
                            return;
                        }
                        _playCubeRepeatOpenSfx(idList, () =>
                        {
                            ALUGUICommon.setGameObjEnable(goAllMask, false);
                            if (_m_lOpSerialize != tmpSerialize)
                            {
                                return;
                            }
                            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d",
                                "win_puzzle_continuous_get_reward", EALUIWndLayer.ELayer_Mid, oneRoleResult));
                        });
                    });
                }
            }
        }

        //首次翻开方块动画
        private void _playCubeFirstOpenSfx(List<long> _cubeIdList, System.Action _doneAction)
        {
            // With no ids or no flip effect id, done runs at once so the caller's chain still
            // advances.
            if (null == _cubeIdList || _cubeIdList.Count == 0 || sfxCubeOpenId <= 0)
            {
                _doneAction?.Invoke();
                return;
            }

            // Flip effects of the previous roll are discarded before this batch.
            if (null != _m_sfxCubeFirstOpenList)
            {
                foreach (var sfxItem in _m_sfxCubeFirstOpenList)
                {
                    if (null == sfxItem)
                    {
                        continue;
                    }
                    sfxItem.discard();
                }
                _m_sfxCubeFirstOpenList.Clear();
            }
            // The counter starts at zero and gains one step per cube actually found. Each step is
            // finished by that effect's done callback.
            var stepCounter = new ALStepCounter();
            stepCounter.regAllDoneDelegate(_doneAction);
            foreach (var cubeId in _cubeIdList)
            {
                var itemWnd = getCubeItemWnd(cubeId);
                // Ids with no grid item are skipped without adding a step.
                if (null == itemWnd || itemWnd.getGameObj() == null)
                {
                    continue;
                }

                stepCounter.chgTotalStepCount(1);

                UISfxMgr.instance.playUISfx(sfxCubeOpenId, itemWnd.rectTransform, _uiSfxObj =>
                {
                    if (null == _uiSfxObj || null == _uiSfxObj.sfxMono || null == _uiSfxObj.sfxMono.gameObject)
                    {
                        return;
                    }

                    // Load callback: the effect's Image takes the cube's top background sprite so
                    // the flipping face looks like the covered cube.
                    var img = _uiSfxObj.sfxMono.gameObject.GetComponent<Image>();
                    var animation = _uiSfxObj.sfxMono.gameObject.GetComponent<Animation>();
                    if (null != animation)
                    {
                        // Forces a named clip on the effect's Animation when it has one.
                        animation.ForcePlay("sfx_127_12711");
                    }

                    // Without a top background the sprite copy is skipped, and the effect stays
                    // visible.
                    if (null == itemWnd.goTopBg)
                    {
                        return;
                    }

                    img.sprite = itemWnd.goTopBg.sprite;
                    if (null == img.sprite)
                    {
                        return;
                    }
                    // UV rect = (textureRect position minus textureRectOffset, sprite rect size),
                    // each divided by the full texture size. A 1024x512 texture with textureRect
                    // at (256,128), zero offset and a 128x64 rect gives (0.25, 0.25, 0.125,
                    // 0.125).
                    var rect = img.sprite.textureRect;
                    var origin = img.sprite.textureRectOffset;
                    if (null == img.sprite.texture)
                    {
                        return;
                    }
                    var size = new Vector2(img.sprite.texture.width, img.sprite.texture.height);
                    var uv = new Vector4((rect.x - origin.x) / size.x, (rect.y - origin.y) / size.y, img.sprite.rect.width / size.x, img.sprite.rect.height / size.y);
                    if (null != img.material)
                    {
                        img.material.SetVector(_m_shaderPro_UvRect, uv);
                        // The rect goes to _UVRect and _CenterMaskRange is set to 0 on the
                        // effect's material.
                        img.material.SetFloat(_m_centerMaskRange, 0);
                    }

                    // Hidden and then passed to setGoEnable once the material is set up, and kept
                    // in the list for later release.
                    ALUGUICommon.setGameObjEnable(_uiSfxObj.sfxMono.gameObject, false);
                    _uiSfxObj.setGoEnable();

                    _m_sfxCubeFirstOpenList.Add(_uiSfxObj);
                }, stepCounter.addDoneStepCount);
            }
            // When no cube matched, no effect will finish a step, so the counter is reset and done
            // is called directly.
            if (stepCounter.totalStep == 0)
            {
                stepCounter.resetAll();
                _doneAction?.Invoke();
            }
        }

        //重复翻开方块动画
        private void _playCubeRepeatOpenSfx(List<long> _cubeIdList, System.Action _doneAction)
        {
            // Same flow as _playCubeFirstOpenSfx without the sprite copy: each found cube gets one
            // sfxCubeRepeatOpenId effect and one counter step.
            if (null == _cubeIdList || _cubeIdList.Count == 0 || sfxCubeOpenId <= 0)
            {
                _doneAction?.Invoke();
                return;
            }

            // Repeat effects of the previous roll are discarded before this batch.
            if (null != _m_sfxCubeRepeatOpenList)
            {
                foreach (var sfxItem in _m_sfxCubeRepeatOpenList)
                {
                    if (null == sfxItem)
                    {
                        continue;
                    }
                    sfxItem.discard();
                }
                _m_sfxCubeRepeatOpenList.Clear();
            }
            var stepCounter = new ALStepCounter();
            stepCounter.regAllDoneDelegate(_doneAction);
            foreach (var cubeId in _cubeIdList)
            {
                var itemWnd = getCubeItemWnd(cubeId);
                if (null == itemWnd || itemWnd.getGameObj() == null)
                {
                    continue;
                }

                stepCounter.chgTotalStepCount(1);

                UISfxMgr.instance.playUISfx(sfxCubeRepeatOpenId, itemWnd.rectTransform, _uiSfxObj =>
                {
                    if (null == _uiSfxObj || null == _uiSfxObj.sfxMono || null == _uiSfxObj.sfxMono.gameObject)
                    {
                        return;
                    }
                    _m_sfxCubeFirstOpenList.Add(_uiSfxObj);
                }, stepCounter.addDoneStepCount);
            }
            // No matching cube means done is called directly.
            if (stepCounter.totalStep == 0)
            {
                stepCounter.resetAll();
                _doneAction?.Invoke();
            }
        }

        /**播放抽卡选中动画*/
        private void _playCubeSelectSfx(Transform _startTrans, List<long> _cubeIdList, System.Action _doneAction)
        {
            // Done runs at once when there are no ids, no effect id or no parent for the flights.
            if (null == _cubeIdList || _cubeIdList.Count == 0 || sfxCubeOpenId <= 0 || null == sfxCubeSelectParent)
            {
                _doneAction?.Invoke();
                return;
            }
            // Earlier flights are discarded and their tweens stopped, so a new roll starts with no
            // flights.
            if (null != _m_sfxCubeSelectList)
            {
                foreach (var sfxItem in _m_sfxCubeSelectList)
                {
                    sfxItem.discard();
                }
                _m_sfxCubeSelectList.Clear();
            }
            _m_tweenContainer?.killAllDoTween();

            var stepCounter = new ALStepCounter();
            stepCounter.regAllDoneDelegate(_doneAction);
            foreach(var cubeId in _cubeIdList)
            {
                var itemWnd = getCubeItemWnd(cubeId);
                if (null == itemWnd || itemWnd.getGameObj() == null)
                {
                    continue;
                }
                // The serial is captured per cube when scheduled. A stale delayed call still
                // counts its step, so the counter stays balanced and the caller's own serial check
                // decides what happens next.
                var tmpSerialize = _m_lOpSerialize;
                MGTask.doInUpdate(() =>
                {
                    if (tmpSerialize != _m_lOpSerialize)
                    {
                        stepCounter.addDoneStepCount();
                        return;
                    }
                    // Both ends are converted into the effect parent's local space when the
                    // delayed call runs, so they follow the layout at launch time.
                    var startLocalPos = sfxCubeSelectParent.InverseTransformPoint(_startTrans.position);
                    var endLocalPos = sfxCubeSelectParent.InverseTransformPoint(itemWnd.getGameObj().transform.position);
                    UISfxMgr.instance.playUISfx(sfxCubeSelectId, sfxCubeSelectParent, _uiSfxObj =>
                    {
                    if (null == _uiSfxObj || null == _uiSfxObj.sfxMono || null == _uiSfxObj.sfxMono.gameObject)
                    {
                        return;
                    }
                        _uiSfxObj.setLocalPos(startLocalPos);
                    if (null != _m_sfxCubeSelectList)
                    {
                        _m_sfxCubeSelectList.Add(_uiSfxObj);
                    }
                    // The path runs start, then a midpoint with x jittered within
                    // ±localPosDeviation and y halfway, then end, on a Catmull-Rom curve. Start
                    // (0,0), end (100,200) and deviation 20 give a midpoint x of 30–70 and y of
                    // 100. Duration is random between speedAddition and twice speedAddition.
                    _m_tweenContainer?.regDoTween(_uiSfxObj.sfxMono.transform.DOLocalPath(
                             new[]
                             {
                             startLocalPos, new Vector3(UnityEngine.Random.Range((endLocalPos.x + startLocalPos.x) / 2 - localPosDeviation, (endLocalPos.x + startLocalPos.x) / 2 + localPosDeviation), (endLocalPos.y + startLocalPos.y) / 2, 0), endLocalPos
                             },
                             UnityEngine.Random.Range(speedAddition, speedAddition + speedAddition), PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.OutSine).OnComplete(
                                 () =>
                                 {
                                     // A flight's step completes when its tween completes, and the
                                     // done action runs after the last flight lands.
                                     stepCounter.addDoneStepCount();
                                 }));
                    });
                }, stepCounter.totalStep * selectSfxDelayTime);
                // The step is added after scheduling, so the delay above uses the cube's index:
                // with selectSfxDelayTime 0.1, three cubes launch at 0, 0.1 and 0.2 s.
                stepCounter.chgTotalStepCount(1);
            }
            // If no id matched an item, nothing was scheduled and done runs directly.
            if (stepCounter.totalStep == 0)
            {
                stepCounter.resetAll();
                _doneAction?.Invoke();
            }
        }

        /**获取方块item*/
        private GUIWndPuzzleCubeItem getCubeItemWnd(long _cubeId)
        {
            // Linear scan that returns the first item whose cuebId equals the id. It returns null
            // when the list is missing or empty or no item matches.
            if (null == _m_mapCubeItemList || _m_mapCubeItemList.Count == 0)
            {
                return null;
            }

            foreach (var cubeItemWnd in _m_mapCubeItemList)
            {
                if (null == cubeItemWnd)
                {
                    continue;
                }

                if (cubeItemWnd.cuebId == _cubeId)
                {
                    return cubeItemWnd;
                }
            }

            return null;
        }

        /**线条特效播放*/
        private void _playSfxLineReward(List<long> _cubeIdList, System.Action _doneAction)
        {
            // With no ids, done runs at once.
            if (null == _cubeIdList || _cubeIdList.Count == 0)
            {
                _doneAction?.Invoke();
                return;
            }

            if (null != _m_sfxLineOpenList)
            {
                foreach (var sfxItem in _m_sfxLineOpenList)
                {
                    if (null == sfxItem)
                    {
                        continue;
                    }
                    sfxItem.discard();
                }
                _m_sfxLineOpenList.Clear();
            }
            var stepCounter = new ALStepCounter();
            stepCounter.regAllDoneDelegate(_doneAction);

            // Only lines now in CAN_RECEIVE that contain one of the given cubes get an effect. The
            // break keeps it to one per line even when several ids fall on the same line.
            foreach (var lineItem in _m_lineItemList)
            {
                if (null != lineItem && lineItem.rewardType == ELineRewardType.CAN_RECEIVE)
                {
                    foreach (var _cubeId in _cubeIdList)
                    {
                        if (lineItem.containsCubeId(_cubeId))
                        {
                            stepCounter.chgTotalStepCount(1);

                            UISfxMgr.instance.playUISfx(lineItem.sfxOpenId, sfxLineOpenParent, _uiSfxObj =>
                            {
                                if (null == _uiSfxObj)
                                {
                                    return;
                                }
                                // Position and rotation are parsed from the line item's location
                                // and rotation strings.
                                _uiSfxObj.setLocalPos(ViewUtil.GetVector3(lineItem.strLocalLocation, ""));
                                _uiSfxObj.setLocalRotation(ViewUtil.GetVector3(lineItem.strLocalRotation, ""));
                                _m_sfxCubeFirstOpenList.Add(_uiSfxObj);
                            }, stepCounter.addDoneStepCount);
                            break;
                        }
                    }
                }
            }

            // No matching line means done is called directly.
            if (stepCounter.totalStep == 0)
            {
                stepCounter.resetAll();
                _doneAction?.Invoke();
            }
        }

        //直线播放
        private void _onSfxLineShow(object[] _args)
        {
            if (null == _args || _args.Length == 0)
            {
                return;
            }

            // The payload must be a List<long> of cube ids. Any other type is ignored.
            var cubeList = _args[0] as List<long>;
            if (null == cubeList)
            {
                return;
            }

            // Input is blocked while the line effects play.
            ALUGUICommon.setGameObjEnable(goAllMask, true);
            // Line states are refreshed first because _playSfxLineReward only considers lines
            // already marked CAN_RECEIVE.
            _refreshLineBtn();
            _playSfxLineReward(cubeList, () =>
            {
                ALUGUICommon.setGameObjEnable(goAllMask, false);
                // After the line effects: if the map is clean and its reward unclaimed, the
                // map-done effect plays and is followed by the marker and sound. Otherwise the
                // marker is hidden.
                if (_m_puzzleComponent.getIsMapClean() &&
                !_m_puzzleComponent.getIsGainMapCleanReward())
                {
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

        /**全地图翻开方块*/
        private void _onMapAllOpen(object[] _args)
        {
            // Map-clean changes only toggle the clean-state groups drawn by _refreshInfo.
            _refreshInfo();
        }

        /**免费数据刷新时间完成,通知服务器*/
        private void _onFreeTimeDone(object[] _args)
        {
            // The free-dice timer has expired, so the page state is requested again.
            ModelUtil.puzzleComponent.ReqEnterPuzzle();
        }

        /**领取全部开启地图回复*/
        private void _onRetReceiveMapAllOpen(object[] _args)
        {
            // Claiming the clean reward changes the marker and other state, so everything is
            // redrawn.
            _refreshAll();
        }

        /**完成动画播放
        需要同时播放貔貅宝箱闪光效果与完成宝箱闪烁
        完成宝箱闪烁动画完成后播放移动到貔貅宝箱动画播放
        移动动画完成后返回*/
        private void _playMapDoneSfx(System.Action _doneAction)
        {
            // Returns without calling done if btnPre or the move parent is missing, so the marker
            // and sound in the caller are skipped.
            if (null == btnPre || null == sfxDoneMoveParent)
            {
                return;
            }

            // The flash plays on btnPre, and its done callback starts the move effect.
            UISfxMgr.instance.playUISfx(sfxDoneFlash, btnPre.transform, _uiSfxObj =>
            {}, () =>
            {
                UISfxMgr.instance.playUISfx(sfxDoneMove, sfxDoneMoveParent, _uiSfxObj =>
                {
                    if (null == _uiSfxObj || null == _uiSfxObj.sfxMono)
                    {
                        return;
                    }

                    // The move starts at btnPre's position in parent space and tweens toward the
                    // parent's own localPosition over doneSfxMoveTime.
                    var startLocalPos = sfxDoneMoveParent.InverseTransformPoint(btnPre.transform.position);
                    _uiSfxObj.setLocalPos(startLocalPos);

                    _m_tweenContainer?.regDoTween(_uiSfxObj.sfxMono.transform.DOLocalMove(sfxDoneMoveParent.localPosition, doneSfxMoveTime, false));
                }, () =>
                {
                    // The caller's done runs after the move effect finishes.
                    _doneAction?.Invoke();
                });
            });
        }

        /**UI打开执行初始化*/
        private void _onActivityInit(object[] _args)
        {
            // Full rebuild: a new grid from config, every widget redrawn, and fresh state
            // requested.
            _initCubeMap();
            _refreshAll();
            ModelUtil.puzzleComponent.ReqEnterPuzzle();
        }

        /**buff生效动画播放*/
        private void _onSfxEventShow(object[] _args)
        {
            if (null == _args || _args.Length == 0)
            {
                return;
            }
            // The buff type is parsed from the string form of the first argument.
            var buffType = EPuzzleBuffTypeFactory.CreateEnum(_args[0].ToString());

            // Starts at the parent's origin and moves to btnBuffGod for DOUBLE or btnBox for
            // TREASURE_BOX. Any other type leaves endPos at zero, so the effect stays put. No done
            // callback is passed.
            UISfxMgr.instance.playUISfx(sfxEventMove, sfxDoneMoveParent, _uiSfxObj =>
            {
                if (null == _uiSfxObj || null == _uiSfxObj.sfxMono)
                {
                    return;
                }
                _uiSfxObj.setLocalPos(Vector3.zero);
                Vector3 endPos = Vector3.zero;

                if (buffType == EPuzzleBuffType.DOUBLE && null != btnBuffGod)
                {
                    endPos = sfxDoneMoveParent.InverseTransformPoint(btnBuffGod.transform.position);
                }
                else if (buffType == EPuzzleBuffType.TREASURE_BOX && null != btnBox)
                {
                    endPos = sfxDoneMoveParent.InverseTransformPoint(btnBox.transform.position);
                }

                _m_tweenContainer?.regDoTween(_uiSfxObj.sfxMono.transform.DOLocalMove(endPos, eventSfxMoveTime, false));
            }, null);
        }
    }
}
