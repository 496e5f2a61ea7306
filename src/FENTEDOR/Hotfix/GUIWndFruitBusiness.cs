/*
 * Shows a paged fruit market: the player's fruit bag, the money ticket balance, a row of fruit
 * filter tabs, and a scrolling list of shop listings that the server sends in pages of 50. Showing
 * the window registers message handlers, builds a pool of listing rows, starts a per-frame scroll
 * watcher and selects the all-fruit tab, which clears the list and requests the first page. Page
 * replies are appended to the stored listings, and pooled rows are reused or added to match them.
 * Scrolling past the bottom requests the next page, keyed by the last listing id, while buy
 * replies update one row and sell replies reload the current tab. Hiding unregisters the handlers,
 * stops the frame task and returns all rows to the pool.
 */
using System.Collections.Generic;
using ALPackage;
using Hotfix;
using FENTEDOR.CustomUI;
using FENTEDOR.Customize.Scene;
using FENTEDOR.Customize.Tips;
using UnityEngine;
using UnityEngine.UI;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p207_FruitOp;
using CommonEnum;
using FENTEDOR.Tool;
using FENTEDOR.Hotfix;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitBusiness : NPGGUIWndCustom
    {
        /// <summary>
        /// 每页加载的项目数量
        /// </summary>
        private const int _pageCount = 50;
        
        /// <summary>
        /// 水果筛选按钮
        /// </summary>
        public GameObject btnFitter = null;
        /// <summary>
        /// 水果筛选Toggle
        /// </summary>
        public GGUIMonoCommonTab toggleFitter = null;
        /// <summary>
        /// 当前玩家拥有金额
        /// </summary>
        public TextEx txtMoney = null;
        /// <summary>
        /// 文本描述
        /// </summary>
        public TextEx txtMoneyDesc = null;
        /// <summary>
        /// 售卖水果按钮
        /// </summary>
        public GameObject btnSell = null;
        /// <summary>
        /// 水果父节点
        /// </summary>
        public GUIMonoSkin monoItemContainer = null;
        /// <summary>
        /// 商店预制体
        /// </summary>
        public GUIMonoSkin prefabShopItem = null;
        /// <summary>
        /// Content节点
        /// </summary>
        public RectTransform parentShopContent = null;
        /// <summary>
        /// 滑动节点
        /// </summary>
        public MGScrollRect scrollRect = null;
        /// <summary>
        /// 当前筛选的水果名字
        /// </summary>
        public TextEx txtCurFitter = null;
        /// <summary>
        /// 没有商品提示
        /// </summary>
        public GameObject noneItemsTips = null;
        /// <summary>
        /// 可关闭标签按钮
        /// </summary>
        public GameObject btnCloseTab = null;
        /// <summary>
        /// tab筛选
        /// </summary>
        public GGUIMonoCommonTab[] monoFilterTabList;
        /// <summary>
        /// 可筛选开启的节点
        /// </summary>
        public GameObject[] goTabShowList;
        
        /// <summary>
        /// 水果切换对象
        /// </summary>
        private GGUIWndCommonToggle _m_wndToggle = null;
        // 水果Tab组
        private List<GUIFruitShopTab> _m_wFruitTabItemlist = null;
        // 选择的水果对象
        private GUIFruitShopTab _m_wCurrentSelectFruit = null;
        // 水果背包
        private GUIWndCommonItemContainer _m_wFruitContainer = null;
        /// <summary>
        /// Pool of listing rows built from prefabShopItem. It is created on every show and
        /// discarded on every hide, so rows never outlive one showing of the window.
        /// </summary>
        private GUIFruitBusinessItemWndCache _m_cBusinessItemWndCache = null;
        // 水果Group组
        private List<GUIWndFruitBusinessItem> _m_lItemGroupList = new List<GUIWndFruitBusinessItem>();
        // 请求到的商店列表
        private List<Fruit_shopItem> _m_shopItemDataList = new List<Fruit_shopItem>();

        /// <summary>
        /// 是否开始了拖动
        /// </summary>
        private bool _m_bIsDragToTop = false;
        
        /// <summary>
        /// 总修改次数
        /// </summary>
        private int _m_curTotalCount = 0;
        
        /// <summary>
        /// 帧任务
        /// </summary>
        private NPMonoTaskFrameCall _m_frameCallTask;
        
        /// <summary>
        /// 老的normalizedPosition
        /// </summary>
        private float _m_oldVerticalNormalizedPosition;

        public GUIWndFruitBusiness(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.bottom)
            : base(_monoAssetPath, _monoObjName, _layer)
        {

        }

        protected override void _onShowWnd(object _customParam)
        {
            // These five registrations are paired with the unregistrations in _onHideWndMG. Any
            // handler left registered would keep running while the window is hidden.
            ALMsgSys.RegisterMsg((int)EGame2GUIMsg.ExchangeItem, _onMoneyChg);
            ALMsgSys.RegisterMsg((int)EGame2GUIMsg.ItemList, _onFruitChg);
            ALMsgSys.RegisterMsg((int)EGame2GUIMsg.FruitShopItems, _onPageDataRet);
            ALMsgSys.RegisterMsg((int)EGame2GUIMsg.BuyFruit, _onBuy);
            ALMsgSys.RegisterMsg((int)EGame2GUIMsg.SellFruit, _onSell);
            //初始化水果筛选
            _m_bIsDragToTop = false;
            // The cache has to exist before _selectTab runs, because selecting a tab clears the
            // shop data, and clearing returns rows to this cache.
            _m_cBusinessItemWndCache = new GUIFruitBusinessItemWndCache(3, 1000);
            _m_cBusinessItemWndCache.init(prefabShopItem);
            if (null != _m_wndToggle)
            {
                _m_wndToggle.showWnd();
                // Each show starts with the filter panel closed, and goTabShowList is switched to
                // match the toggle state.
                _m_wndToggle.setSelected(false, false);
                ALUGUICommon.setGameObjEnable(goTabShowList , _m_wndToggle.isOn);
            }
            // The frame watcher starts before the first request, so scroll paging works as soon as
            // rows arrive.
            _initFrameCallTask();
            _refreshFruit();
            // Fruit id 0 is the all-fruit tab that _initTabWnd builds first. Selecting it clears
            // any old listings and requests the first page.
            _selectTab(0);//默认选择第一页
            _refreshPage();
        }

        protected override void _onHideWndMG()
        {
            // The frame task is stopped first, so _updateFrame can no longer request pages once
            // the handlers are removed.
            _discardFrameTask();
            ALMsgSys.UnregisterMsg((int)EGame2GUIMsg.ExchangeItem, _onMoneyChg);
            ALMsgSys.UnregisterMsg((int)EGame2GUIMsg.ItemList, _onFruitChg);
            ALMsgSys.UnregisterMsg((int)EGame2GUIMsg.FruitShopItems, _onPageDataRet);
            ALMsgSys.UnregisterMsg((int)EGame2GUIMsg.BuyFruit, _onBuy);
            ALMsgSys.UnregisterMsg((int)EGame2GUIMsg.SellFruit, _onSell);
            if (null != _m_wCurrentSelectFruit)
            {
                // Deselecting and forgetting the current tab lets the next show's _selectTab(0)
                // get past the same-tab check in _onTabSelect, so the list is reloaded.
                _m_wCurrentSelectFruit.setSelected(false, false);
                _m_wCurrentSelectFruit = null;
            }
            // Rows go back to the cache before the cache itself is discarded.
            _clearShopData();
            if (null != _m_cBusinessItemWndCache)
            {
                _m_cBusinessItemWndCache.discard();
            }
            _m_cBusinessItemWndCache = null;
        }

        protected override void _onReset()
        {
            if (null != _m_wFruitContainer)
            {
                _m_wFruitContainer.resetWnd();
            }
            if (null != _m_wndToggle)
            {
                _m_wndToggle.resetWnd();
            }
        }

        /// <summary>
        /// Tears down everything _onWndInitDoneMG built: the tab wrappers, the bag container and
        /// the toggle. After that it clears any remaining rows and discards the cache.
        /// </summary>
        protected override void _onDiscard()
        {
            _discardFrameTask();
            _discardTabWnd();
            if (null != _m_wFruitContainer)
            {
                _m_wFruitContainer.discard();
            }
            _m_wFruitContainer = null;
            if (null != _m_wndToggle)
            {
                _m_wndToggle.discard();
            }
            _m_wndToggle = null;
            _clearShopData();
            if (null != _m_cBusinessItemWndCache)
            {
                _m_cBusinessItemWndCache.discard();
            }
            _m_cBusinessItemWndCache = null;
        }

        /// <summary>
        /// Binds the skin's named properties to the public fields. A name that does not match the
        /// prefab leaves its field null. The button callbacks, tab wrappers, bag container and
        /// toggle are then built from these fields.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            btnFitter = wnd.GetSingleProperty("btnFitter") as GameObject;
            toggleFitter = wnd.GetSingleProperty("toggleFitter") as GGUIMonoCommonTab;
            txtMoney = wnd.GetSingleProperty("txtMoney") as TextEx;
            txtMoneyDesc = wnd.GetSingleProperty("txtMoneyDesc") as TextEx;
            btnSell = wnd.GetSingleProperty("btnSell") as GameObject;
            monoItemContainer = wnd.GetSingleProperty("monoItemContainer") as GUIMonoSkin;
            prefabShopItem = wnd.GetSingleProperty("prefabShopItem") as GUIMonoSkin;
            parentShopContent = wnd.GetSingleProperty("parentShopContent") as RectTransform;
            scrollRect = wnd.GetSingleProperty("scrollRect") as MGScrollRect;
            txtCurFitter = wnd.GetSingleProperty("txtCurFitter") as TextEx;
            noneItemsTips = wnd.GetSingleProperty("noneItemsTips") as GameObject;
            btnCloseTab = wnd.GetSingleProperty("btnCloseTab") as GameObject;
            monoFilterTabList = wnd.GetMultipleProperty("monoFilterTabList", typeof(GGUIMonoCommonTab)) as GGUIMonoCommonTab[];
            goTabShowList = wnd.GetMultipleProperty("goTabShowList", typeof(GameObject)) as GameObject[];
            MGUtil.combineBtnClick(btnFitter, _onClickToggle);
            MGUtil.combineBtnClick(btnSell, _onClickSell);
            MGUtil.combineBtnClick(btnCloseTab, _onClickCloseTab);
            // Tabs are built here, once for each window instance, and not on every show.
            _initTabWnd();
            if (monoItemContainer != null)
            {
                _m_wFruitContainer = new GUIWndCommonItemContainer(monoItemContainer);
            }
            if (null != toggleFitter)
            {
                _m_wndToggle = new GGUIWndCommonToggle(toggleFitter);
                _m_wndToggle.setSelected(false, false);
            }
        }

        /// <summary>
        /// Returns every displayed row to the cache and empties the listing data. This resets the
        /// paging cursor, because ReqNewData then sends 0 as the last listing id. Whenever rows are
        /// present, _m_cBusinessItemWndCache must still exist, since it is used without a null
        /// check.
        /// </summary>
        private void _clearShopData()
        {
            if (_m_lItemGroupList != null)
            {
                for (int i = 0; i < _m_lItemGroupList.Count; i++)
                {
                    _m_cBusinessItemWndCache.pushBackCacheItem(_m_lItemGroupList[i]);
                }
                _m_lItemGroupList.Clear();
            }

            if (_m_shopItemDataList != null)
            {
                _m_shopItemDataList.Clear();
            }
            _m_curTotalCount = 0;
            // _refreshTabView sets the scroll position to 1 before clearing. The next frame
            // therefore sees 1 as different from 0, records it, and clears the overscroll flag.
            _m_oldVerticalNormalizedPosition = 0;
        }

        /// <summary>
        /// 售卖
        /// </summary>
        private void _onClickSell(GameObject _go)
        {
            // 如果没有水果，则跳转（剪水果界面）
            if (ModelUtil.generalFruitComponent.getTotalFruitCount() <= 0)
            {
                // With no fruit to sell, a two-button dialog is shown. The only callback given
                // opens the fruit-cutting game.
                MesMgr.instance.showTwoBtnMes(TextTranslate.instance.getLanguage("#1_ramFestival_NoFruitGo_none"), TextTranslate.instance.getLanguage("#1_cancel"), null, TextTranslate.instance.getLanguage("#1_ok"),
                    () =>
                    {
                        CommonActivityInfo commonActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo((long)ERefreshType.FestivalGatherCutFruitGame);
                        // The game window opens only while the FestivalGatherCutFruitGame activity
                        // exists and is active. Otherwise a centre tip reports that the activity
                        // is over.
                        if (commonActivityInfo == null || commonActivityInfo.ActivityStatus != EActivityStatus.Active)
                        {
                            _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
                            return;
                        }

                        NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_game", EALUIWndLayer.mgSecondWnd));
                    });
                return;
            }
            // When the player has at least one fruit, the sell window is queued on the
            // second-window layer.
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_sell", EALUIWndLayer.mgSecondWnd, null, 0, null));
        }
        
        /// <summary>
        /// 关闭筛选区域
        /// </summary>
        private void _onClickCloseTab(GameObject _go)
        {
            // Without the toggle there is no filter state to close.
            if (null == _m_wndToggle)
            {
                return;
            }
            _m_wndToggle.setSelected(false, false);
            // The panel is hidden together with the toggle, so the two stay in step.
            ALUGUICommon.setGameObjEnable(goTabShowList, false);
        }

        /// <summary>
        /// 点击开关的回调
        /// </summary>
        private void _onClickToggle(GameObject _go)
        {
            if (null == _m_wndToggle)
            {
                return;
            }

            // Flips the toggle, and shows or hides the filter panel to match its new state.
            bool isSelected = _m_wndToggle.isOn;
            _m_wndToggle.setSelected(!isSelected, false);
            ALUGUICommon.setGameObjEnable(goTabShowList, !isSelected);
        }

        /// <summary>
        /// 初始化水果切换 添加一个，表示全部
        /// </summary>
        private void _initTabWnd()
        {
            // 当前水果编号列表
            List<GeneralFruitsInfoRefObj> fruits = HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.refList;
            // With no fruit reference data, no tabs are built.
            if (null == fruits)
            {
                return;
            }
            // Tabs are built only when the skin has exactly one slot per fruit plus a leading all
            // slot. For example, 4 fruits need 5 tab slots. Any other count leaves
            // _m_wFruitTabItemlist null.
            if (monoFilterTabList == null || (fruits.Count + 1) != monoFilterTabList.Length)
            {
                return;
            }

            // 创建 Tab群组
            _m_wFruitTabItemlist = new List<GUIFruitShopTab>();
            // Slot 0 carries fruit id 0. _onTabSelect labels this id as "all", and ReqNewData
            // sends it as the tab id.
            GUIFruitShopTab tabItem = new GUIFruitShopTab(monoFilterTabList[0], 0);
            tabItem.onClickButton += _onTabSelect;
            _m_wFruitTabItemlist.Add(tabItem);

            for (int i = 0; i < fruits.Count; i++)
            {
                // Slot i+1 gets the id of the i-th fruit, in reference-data order.
                tabItem = new GUIFruitShopTab(monoFilterTabList[i + 1], fruits[i].id);
                tabItem.onClickButton += _onTabSelect;
                _m_wFruitTabItemlist.Add(tabItem);
            }
        }

        /// <summary>
        /// 销毁Tab列表
        /// </summary>
        private void _discardTabWnd()
        {
            // Discards each tab wrapper, then drops the list, so _initTabWnd has to run again
            // before tabs can be used.
            if (null != _m_wFruitTabItemlist)
            {
                for (int i = 0; i < _m_wFruitTabItemlist.Count; i++)
                {
                    GUIFruitShopTab tabItem = _m_wFruitTabItemlist[i];
                    if (null != tabItem)
                    {
                        tabItem.discard();
                    }
                    tabItem = null;
                }
            }
            _m_wFruitTabItemlist = null;
        }

        /// <summary>
        /// 选择Tab
        /// </summary>
        private void _selectTab(long _fruitId)
        {
            // Finds the first tab whose wrapper and window exist and whose fruit id matches, then
            // selects it as if it had been clicked. An id with no matching tab selects nothing.
            GUIFruitShopTab tabItem = null;
            for (int i = 0; i < _m_wFruitTabItemlist.Count; i++)
            {
                tabItem = _m_wFruitTabItemlist[i];
                if (null == tabItem || null == tabItem.wnd)
                {
                    continue;
                }
                if (_fruitId == tabItem.fruitId)
                {
                    _onTabSelect(tabItem);
                    break;
                }
            }
        }

        /// <summary>
        /// 当选择Tab时
        /// </summary>
        private void _onTabSelect(GUIFruitShopTab _tabItemWnd)
        {
            // Clicking the tab that is already selected does nothing, so the list is not reloaded.
            if (null == _tabItemWnd || _m_wCurrentSelectFruit == _tabItemWnd)
            {
                return;
            }

            if (null != _m_wCurrentSelectFruit)
            {
                _m_wCurrentSelectFruit.setSelected(false, false);
            }
            _m_wCurrentSelectFruit = _tabItemWnd;
            if (null != _m_wCurrentSelectFruit)
            {
                _m_wCurrentSelectFruit.setSelected(true, false);
                // The current tab is stored before this call, and ReqNewData reads the tab id from
                // it. The listings are reloaded before the title is set.
                _refreshTabView(_m_wCurrentSelectFruit.fruitId);
                if (_m_wCurrentSelectFruit.fruitId == 0)
                {
                    // 选中为全部的时候
                    ALUGUICommon.setLabelTxt(txtCurFitter, TextTranslate.instance.getLanguage("#1_win_consort_all_Label"));
                    return;
                }
                // 检查水果信息
                GeneralFruitsInfoRefObj FruitInfo = HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.getRef(_m_wCurrentSelectFruit.fruitId);
                if (null != FruitInfo)
                {
                    ALUGUICommon.setLabelTxt(txtCurFitter, TextTranslate.instance.getLanguage(NPGCommon.getItemName(FruitInfo.common_item)));
                }
            }
        }

        /// <summary>
        /// 刷新水果
        /// </summary>
        private void _refreshFruit()
        {
            // Rebuilds the whole bag display from the fruit component's current list, skipping
            // entries that have no reference info. Counts are taken from the model, not from the
            // change message.
            List<FruitInfo> listFruit = new List<FruitInfo>();
            List<CommonItemData> itemDatas = new List<CommonItemData>();
            ModelUtil.generalFruitComponent.addRangeFruitInfoList(listFruit);
            foreach (FruitInfo fruitInfo in listFruit)
            {
                if (fruitInfo == null || fruitInfo.fruitsInfo == null)
                {
                    continue;
                }
                itemDatas.Add(new CommonItemData(fruitInfo.fruitsInfo.common_item, fruitInfo.num));
            }

            if (null != _m_wFruitContainer)
            {
                _m_wFruitContainer.setShowData(itemDatas);
            }
        }

        /// <summary>
        /// 刷新Tab视图
        /// </summary>
        private void _refreshTabView(long _fruitId)
        {
            // Vertical position 1 is the top of a ScrollRect, so the list jumps back to the start
            // before it is cleared.
            if (null != scrollRect)
            {
                scrollRect.verticalNormalizedPosition = 1;
            }
            _clearShopData();
            // After _clearShopData both counts are 0, so a first-page request is sent every time.
            // The _fruitId argument is not read here.
            if (_m_lItemGroupList.Count == 0 || _m_curTotalCount == 0)
            {
                ReqNewData();
            }
        }
        
        /// <summary>
        /// 刷新Page
        /// </summary>
        private void _refreshPage()
        {
            // The balance is read from the model on each refresh. The description text names the
            // money ticket item.
            ALUGUICommon.setLabelTxt(txtMoney, ModelUtil.generalFruitComponent.getMoney());
            ALUGUICommon.setLabelTxt(txtMoneyDesc, TextTranslate.instance.getLanguage("#1_make_fruit_market_ticket", NPGCommon.getItemName(EItemType.Item, HotfixConst.FRUIT_MONEY_TICKET_ID)));
        }

        /// <summary>
        /// 金额变动通知
        /// </summary>
        private void _onMoneyChg(params object[] _args)
        {
            // Any exchange-item message redraws the balance, whatever its arguments are.
            _refreshPage();
        }

        /// <summary>
        /// 水果背包变动通知
        /// </summary>
        private void _onFruitChg(params object[] _args)
        {
            // Any item-list message rebuilds the whole bag display.
            _refreshFruit();
        }

        /// <summary>
        /// Handles one page reply from the server. Replies that change no data still update the
        /// empty-list tip: scale 1 shows it when no listings are stored, and scale 0 hides it
        /// otherwise.
        /// </summary>
        private void _onPageDataRet(params object[] _args)
        {
            if (_m_shopItemDataList == null)
            {
                return;
            }

            GS2GC_207_004_RetShopItemList _retValue = _args[0] as GS2GC_207_004_RetShopItemList;
            if (null == _retValue)
            {
                return;
            }

            List<Fruit_shopItem> addItemList = _retValue.getItemList();
            if (addItemList == null || addItemList.Count == 0)
            {
                ALUGUICommon.setUIObjScale(noneItemsTips, _m_shopItemDataList.Count > 0 ? 0 : 1);
                return;
            }

            long lastShopItemsId = 0;
            if (_m_shopItemDataList.Count > 0)
            {
                lastShopItemsId = _m_shopItemDataList[_m_shopItemDataList.Count - 1].getId();
            }
            // The repeat check compares only the last ids. For example, if a page ending at
            // listing 120 arrives twice, the second copy is dropped.
            if (addItemList[addItemList.Count - 1].getId() == lastShopItemsId)
            {
                //说明是重复数据，不做变更了
                ALUGUICommon.setUIObjScale(noneItemsTips, _m_shopItemDataList.Count > 0 ? 0 : 1);
                return;
            }

            // The new items are appended, and then every stored item is bound again, not only the
            // new ones. For example, with 50 rows shown and 50 new items, rows 0–49 are reused and
            // rebound, and 50 rows are taken from the cache for items 50–99.
            _m_shopItemDataList.AddRange(addItemList);

            for (int i = 0; i < _m_shopItemDataList.Count; i++)
            {
                GUIWndFruitBusinessItem wnd = null;
                if (i >= _m_lItemGroupList.Count)
                {
                    // 如果当前列表中个数不足了，则重新添加
                    wnd = addItemWnd();
                    // If addItemWnd returns null, that item is left without a row.
                    if (null != wnd)
                    {
                        _m_lItemGroupList.Add(wnd);
                        wnd.showWnd();
                        // 刷新数据
                        wnd.setInfo(_m_shopItemDataList[i]);
                    }
                }
                else
                {
                    wnd = _m_lItemGroupList[i];
                    wnd.showWnd();
                    // 刷新数据
                    wnd.setInfo(_m_shopItemDataList[i]);
                }
            }
            // Rows beyond the data count are hidden. This happens after a buy has removed a
            // listing from the data while its row stayed in _m_lItemGroupList.
            if (_m_lItemGroupList.Count >= _m_shopItemDataList.Count)
            {
                // 当前对象个数大于商品数量，则需把多余的隐藏掉
                for (int i = _m_shopItemDataList.Count; i < _m_lItemGroupList.Count; i++)
                {
                    _m_lItemGroupList[i].hideWnd();
                }
            }
            ALUGUICommon.setUIObjScale(noneItemsTips, _m_shopItemDataList.Count > 0 ? 0 : 1);
        }

        /// <summary>
        /// Takes a row from the cache, places it under the scroll content with zero local position
        /// and unit scale, and moves it to the end so row order follows data order. Returns null
        /// when the cache is missing or popItem gives nothing.
        /// </summary>
        private GUIWndFruitBusinessItem addItemWnd()
        {
            if (_m_cBusinessItemWndCache == null)
            {
                return null;
            }

            GUIWndFruitBusinessItem wnd = _m_cBusinessItemWndCache.popItem();
            if (null == wnd)
            {
                return null;
            }
            wnd.rectTransform.SetParent(parentShopContent);
            wnd.rectTransform.localPosition = Vector3.zero;
            wnd.rectTransform.localScale = Vector3.one;
            GameObject wndGo = wnd.getGameObj();
            if(null != wndGo && null != wndGo.transform)
                wndGo.transform.SetAsLastSibling();
            wnd.showWnd();
            return wnd;
        }

        /// <summary>
        /// Requests the next page with three values: the selected tab's fruit id (0 when no tab is
        /// selected), the id of the last stored listing as the cursor (0 for an empty list), and a
        /// page size of 50.
        /// </summary>
        private void ReqNewData()
        {
            long tabId = 0;
            if (_m_wCurrentSelectFruit != null)
            {
                tabId = _m_wCurrentSelectFruit.fruitId;
            }

            long shopItemId = 0;
            if (_m_shopItemDataList != null && _m_shopItemDataList.Count > 0)
            {
                shopItemId = _m_shopItemDataList[_m_shopItemDataList.Count - 1].getId();
            }


            // The long fruit id is cast to int for the request.
            ModelUtil.generalFruitComponent.ReqShopItemList((int)tabId, shopItemId, _pageCount);
        }
        
        private void _initFrameCallTask()
        {
            // Any earlier task is discarded first, so only one frame callback is kept.
            _discardFrameTask();
            _m_frameCallTask = NPMonoTaskFrameCall.makeFrameTask(_updateFrame);
        }


        private void _discardFrameTask()
        {
            if (null != _m_frameCallTask)
            {
                _m_frameCallTask.discard();
            }

            _m_frameCallTask = null;
        }
        
        /// <summary>
        /// Polls the scroll position every frame and returns early while it is unchanged. A value
        /// below 0 means the content has been dragged past its bottom edge. The first such frame
        /// requests the next page and sets _m_bIsDragToTop, so later frames of the same overscroll
        /// send nothing. Any value of 0 or more clears the flag, which allows one request on the
        /// next overscroll.
        /// </summary>
        private void _updateFrame()
        {
            if(null == scrollRect)
                return;
           
            if (_m_oldVerticalNormalizedPosition == scrollRect.verticalNormalizedPosition)
                return;
           
            // The stored value is read through the ScrollRect base type.
            _m_oldVerticalNormalizedPosition =  (scrollRect as ScrollRect).verticalNormalizedPosition;
           
            if (scrollRect.verticalNormalizedPosition < 0)
            {
                if (_m_bIsDragToTop)
                {
                    return;
                }
                _m_bIsDragToTop = true;
                ReqNewData();
            }
            else
            {
                _m_bIsDragToTop = false;
            }
        }
        
        /// <summary>
        /// A buy reply updates only the matching row, and the list is not reloaded.
        /// </summary>
        private void _onBuy(params object[] objs)
        {
            if (null == objs || objs.Length == 0)
            {
                return;
            }

            GS2GC_207_005_RetBuyFruit _result = objs[0] as GS2GC_207_005_RetBuyFruit;
            if (null == _result)
            {
                return;
            }

            _refreshSingleFruitWnd(_result);
        }
        
        /// <summary>
        /// A sell reply reloads the current tab from its first page. The reply's contents are not
        /// read.
        /// </summary>
        private void _onSell(params object[] objs)
        {
            if (null == objs || objs.Length == 0)
            {
                return;
            }

            if (null != _m_wCurrentSelectFruit)
            {
                _refreshTabView(_m_wCurrentSelectFruit.fruitId);
            }
        }

        /// <summary>
        /// 刷新单个fruitWnd
        /// </summary>
        public void _refreshSingleFruitWnd(GS2GC_207_005_RetBuyFruit _resrult)
        {
            // Applies the remaining stock from a buy reply to the listing with the same id. At
            // zero or below, the listing is removed from the data and its row is hidden. Otherwise
            // both the data and the row get the new count. Each loop stops at its first match, and
            // the removal is followed at once by break, which ends the enumeration.
            if (_m_lItemGroupList == null || _m_lItemGroupList.Count == 0 || _resrult == null)
            {
                return;
            }

            if (_m_shopItemDataList != null)
            {
                foreach (var item in _m_shopItemDataList)
                {
                    if (item != null && item.getId() == _resrult.getShopItemId())
                    {
                        if (_resrult.getLeftCount() <= 0)
                        {
                            _m_shopItemDataList.Remove(item);
                            break;
                        }
                        
                        item.setNum(_resrult.getLeftCount());
                        break;
                    }
                }
                
            }
            
            // Hiding a row does not shorten _m_lItemGroupList. The next page reply binds the rows
            // again against the shortened data and hides the surplus.
            foreach (var item in _m_lItemGroupList)
            {
                if (item != null && item.itemId == _resrult.getShopItemId())
                {
                    if (_resrult.getLeftCount() <= 0)
                    {
                        item.hideWnd();
                        return;
                    }

                    item.updateCount(_resrult.getLeftCount());
                    return;
                }
            }
        }
    }
}
