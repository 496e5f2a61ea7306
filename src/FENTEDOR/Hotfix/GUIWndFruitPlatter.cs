/*
 * Shows the player's fruit stock and a scrollable, sorted column of fruit-platter entries taken
 * from a pool, with one reusable make bar inserted below the selected entry. Showing the window
 * builds the pool, fills both lists and registers three fruit messages; hiding returns the
 * entries, discards the pool, stops the refresh timer and unregisters the same messages, so the
 * two must stay paired. _m_fruitPlatterItemSelect is the shared selection: clicks toggle or move
 * the bar, and the bar's value changes rescale the selected entry's reward preview. A timer
 * watches the platter refresh time and raises a reconnecting overlay until a platter-info message
 * rebuilds the list.
 */
using ALPackage;
using FENTEDOR;
using FENTEDOR.CustomUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitPlatter : NPGGUIWndCustom
    {
        public GUIMonoSkin monoFruitContainer;//水果展示框
        public RectTransform platterItemParent;//果盘列表
        public GUIMonoSkin monoPlatterItem;//果盘框
        public GUIMonoSkin monoPlatterMakeBar;//出售果盘准备栏
        public GameObject goBtn;
        public MGScrollRect scroll;
        public TextEx txtRefreshDesc;
        public float space;
        private NPMonoTaskTimerAction _m_refreshTimerTask;
        private GUIWndCommonItemContainer _m_fruitItemContainer;
        private GUIWndFruitPlatterMakeBar _m_fruitPlatterMakeBar;
        private GUIWndFruitPlatterItem  _m_fruitPlatterItemSelect;
        private GUIWndFruitPlatterItemCache _m_cacheFruitPlatterItem = null;
        private List<GUIWndFruitPlatterItem> _m_fruitPlatterItemList = new List<GUIWndFruitPlatterItem>();
        private bool _m_isRefresh;
        public GUIWndFruitPlatter(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.l5_dialog)
        : base(_monoAssetPath, _monoObjName, _layer)
        {

        }

        protected override void _onShowWnd(object _customParam)
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.RAMADAN_FOOD_SELL, "斋月活动水果销售窗口", true);
            // A new pool is built on every show because hiding discards it; it must exist before
            // refreshAllPlatter, which returns early while the pool is null.
            _m_cacheFruitPlatterItem = new GUIWndFruitPlatterItemCache(3, 100);
            _m_cacheFruitPlatterItem.init(monoPlatterItem);
            refreshFruitItem();
            refreshAllPlatter();
            ALUGUICommon.setLabelTxt(txtRefreshDesc,WCGSingleton<TextTranslate>.instance.getLanguage("#2_make_fruit_refresh",TimeUtil.getServerTimeZone()));
            // These handlers are registered after the first fill and removed in _onHideWndMG;
            // dropping either side would leave handlers bound to a hidden window or register them
            // twice on the next show.
            ALMsgSys.RegisterMsg((int)EMsgFruitId.em_msg_fruit_info_change, _onFruitInfoChange);
            ALMsgSys.RegisterMsg((int)EMsgFruitId.em_msg_fruit_platter_info_change, _onFruitPlatterInfoChange);
            ALMsgSys.RegisterMsg((int)EMsgFruitId.em_msg_fruit_platter_count_change, _onFruitPlatterCountChange);
        }

        protected override void _onHideWndMG()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.RAMADAN_FOOD_SELL_CLOSE, "斋月活动水果销售窗口退出", true);
            if (_m_fruitItemContainer != null)
            {
                _m_fruitItemContainer.hideWnd();
            }
            if(_m_fruitPlatterMakeBar != null)
            {
                _m_fruitPlatterMakeBar.hideWnd();
                // Clearing the callback stops the hidden bar from pushing values into an entry
                // that is about to lose its selection.
                _m_fruitPlatterMakeBar.onValueChg = null;
            }
            if(_m_fruitPlatterItemSelect != null)
            {
                // refreshNum(1) puts the selected entry's reward preview back to the value 1 used
                // whenever nothing is selected, so the pooled entry carries no stale counts.
                _m_fruitPlatterItemSelect.refreshNum(1);
            }
            _m_fruitPlatterItemSelect = null;
            if (_m_fruitPlatterItemList != null && _m_cacheFruitPlatterItem != null)
            {
                // Every live entry goes back to the pool before the pool itself is discarded.
                for (int i = 0; i < _m_fruitPlatterItemList.Count; i++)
                {
                    _m_cacheFruitPlatterItem.pushBackCacheItem(_m_fruitPlatterItemList[i]);
                }
                _m_fruitPlatterItemList.Clear();
            }
            if (_m_cacheFruitPlatterItem != null)
            {
                _m_cacheFruitPlatterItem.discard();
            }
            _m_cacheFruitPlatterItem = null;
            // Stops the refresh timer so the reconnecting overlay cannot be raised while the
            // window is hidden.
            _discardUpdateTask();
            ALMsgSys.UnregisterMsg((int)EMsgFruitId.em_msg_fruit_info_change, _onFruitInfoChange);
            ALMsgSys.UnregisterMsg((int)EMsgFruitId.em_msg_fruit_platter_info_change, _onFruitPlatterInfoChange);
            ALMsgSys.UnregisterMsg((int)EMsgFruitId.em_msg_fruit_platter_count_change, _onFruitPlatterCountChange);
        }

        protected override void _onReset()
        {
            if (_m_fruitItemContainer != null)
            {
                _m_fruitItemContainer.resetWnd();
            }
            if (_m_fruitPlatterMakeBar != null)
            {
                _m_fruitPlatterMakeBar.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_fruitItemContainer != null)
            {
                _m_fruitItemContainer.discard();
            }
            _m_fruitItemContainer = null;
            if (_m_fruitPlatterMakeBar != null) 
            {
                _m_fruitPlatterMakeBar.discard();
            }
            _m_fruitPlatterMakeBar = null;
            // Repeats hide's pool cleanup; after a normal hide the pool is already null, so this
            // block is skipped.
            if (_m_fruitPlatterItemList != null && _m_cacheFruitPlatterItem != null)
            {
                for (int i = 0; i < _m_fruitPlatterItemList.Count; i++)
                {
                    _m_cacheFruitPlatterItem.pushBackCacheItem(_m_fruitPlatterItemList[i]);
                }
                _m_fruitPlatterItemList.Clear();
            }
            if (_m_cacheFruitPlatterItem != null)
            {
                _m_cacheFruitPlatterItem.discard();
            }
            _m_cacheFruitPlatterItem = null;
            ALUGUICommon.uncombineBtnClick(goBtn, _onClickGo);
        }

        /// <summary>
        /// Binds the serialized fields by property name; the fruit container wrapper is created
        /// only when its skin is found, and the go button click bound here is unbound in
        /// _onDiscard.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            monoFruitContainer = wnd.GetSingleProperty("monoFruitContainer") as GUIMonoSkin;
            platterItemParent = wnd.GetSingleProperty("platterItemParent") as RectTransform;
            monoPlatterItem = wnd.GetSingleProperty("monoPlatterItem") as GUIMonoSkin;
            monoPlatterMakeBar = wnd.GetSingleProperty("monoPlatterMakeBar") as GUIMonoSkin;
            goBtn = wnd.GetSingleProperty("goBtn") as GameObject;
            scroll = wnd.GetSingleProperty("scroll") as MGScrollRect;
            txtRefreshDesc = wnd.GetSingleProperty("txtRefreshDesc") as TextEx;
            space = wnd.GetSingleFloatProperty("space");
            if (monoFruitContainer != null)
            {
                _m_fruitItemContainer = new GUIWndCommonItemContainer(monoFruitContainer);
            }
            MGUtil.combineBtnClick(goBtn, _onClickGo);
        }
        /// <summary>
        /// Converts each fruit info into CommonItemData from its common_item and num, skipping
        /// entries whose info or fruitsInfo is null; for example three infos with one missing
        /// fruitsInfo show two items.
        /// </summary>
        private void refreshFruitItem()
        {
            if (_m_fruitItemContainer != null)
            {
                List<FruitInfo> infoList = new List<FruitInfo>();
                ModelUtil.generalFruitComponent.addRangeFruitInfoList(infoList);
                List<CommonItemData> itemList = new List<CommonItemData>();

                for (int i = 0; i < infoList.Count; i++)
                {
                    FruitInfo info = infoList[i];
                    if (info != null && info.fruitsInfo != null)
                    {
                        CommonItemData commonItemData = new CommonItemData(info.fruitsInfo.common_item, info.num);
                        itemList.Add(commonItemData);
                    }
                }
                _m_fruitItemContainer.setShowData(itemList);
                _m_fruitItemContainer.showWnd();
            }
        }
        private void refreshAllPlatter()
        {
            if (_m_cacheFruitPlatterItem == null || _m_fruitPlatterItemList == null)
            {
                return;
            }
            // Restarting the timer here also clears _m_isRefresh, so the overlay can be raised
            // again once the next refresh time passes.
            _initUpdateTask();
            List<FruitPlateExchangeInfo> infoList = new List<FruitPlateExchangeInfo>();
            ModelUtil.generalFruitComponent.addRangeFruitInfoList(infoList);
            // Entries are laid out in the order of sortBySortId, and their displayed index follows
            // that order.
            infoList.Sort(FruitPlateExchangeInfo.sortBySortId);
            // Previous entries are returned before popping, so a rebuild reuses them instead of
            // growing the pool.
            for (int i = 0; i < _m_fruitPlatterItemList.Count; i++)
            {
                _m_cacheFruitPlatterItem.pushBackCacheItem(_m_fruitPlatterItemList[i]);
            }
            _m_fruitPlatterItemList.Clear();
            // index starts at 1 and counts only entries actually added, so it is one more than the
            // entry's position among them; showPlatterMakeBar uses it as the sibling index just
            // after that entry.
            int index = 1;
            // firstMakeIndex keeps the loop position i in infoList and later indexes
            // _m_fruitPlatterItemList; the two line up when every info produced an entry.
            int firstMakeIndex = -1;
            for (int i = 0; i < infoList.Count; i++)
            {
                FruitPlateExchangeInfo info = infoList[i];
                if (info != null)
                {
                    GUIWndFruitPlatterItem item = _m_cacheFruitPlatterItem.popItem();
                    if (item != null && item.rectTransform != null)
                    {
                        _m_fruitPlatterItemList.Add(item);
                        item.rectTransform.SetParent(platterItemParent);
                        item.rectTransform.localPosition = Vector3.zero;
                        item.rectTransform.localScale = Vector3.one;
                        item.showWnd();
                        item.setInfo(info,index);
                        item.OnClickItem = _onClickFoodWnd;
                        index += 1;
                        if (firstMakeIndex == -1 && info.getMakeMaxNum() > 0)
                        {
                            firstMakeIndex = i;
                        }
                    }
                }
            }
            // When no platter can be made, the first entry is selected instead.
            firstMakeIndex = firstMakeIndex == -1 ? 0 : firstMakeIndex;
            // The bar is closed and the selection cleared so the deferred _onClickFoodWnd call
            // takes its nothing-selected branch and opens the bar for the chosen entry.
            if(_m_fruitPlatterMakeBar != null)
            {
                _m_fruitPlatterMakeBar.hideWnd();
                _m_fruitPlatterMakeBar.onValueChg = null;
            }
            if(_m_fruitPlatterItemSelect != null)
            {
                _m_fruitPlatterItemSelect.refreshNum(1);
            }
            _m_fruitPlatterItemSelect = null;

            // Deferred by one update so the layout has positioned the new entries before their
            // rects are measured.
            MGTask.doInNextUpdate(()=> 
            {
                if (_m_fruitPlatterItemList.Count <= firstMakeIndex
                || _m_fruitPlatterItemList[firstMakeIndex] == null
                || scroll == null || scroll.viewport == null || scroll.content == null)
                {
                    return;
                }
                RectTransform itemRectTrans = _m_fruitPlatterItemList[firstMakeIndex].rectTransform;
                if (itemRectTrans == null)
                {
                    return;
                }
                // scrollOffset is the entry's top edge measured down from the content top; with
                // anchoredPosition.y -300, height 100 and pivot 0.5 it is 250, and with content
                // 1000 and viewport 400 the range is 600, giving 1 - 250/600 ≈ 0.58.
                float scrollOffset = -(itemRectTrans.anchoredPosition.y + itemRectTrans.rect.height * (1 - itemRectTrans.pivot.y));
                float scrollMaxOffset = scroll.content.rect.height - scroll.viewport.rect.height;
                float normalizedPosition = 1 - scrollOffset / scrollMaxOffset;
                // Clamped because verticalNormalizedPosition runs from 0 at the bottom to 1 at the
                // top; an entry near the top gives a negative offset and a value above 1.
                if (normalizedPosition > 1)
                {
                    normalizedPosition = 1f;
                }
                else if (normalizedPosition < 0)
                {
                    normalizedPosition = 0;
                }
                scroll.verticalNormalizedPosition = normalizedPosition;
                // Selecting the entry opens the make bar under it, after the scroll has been set.
                _onClickFoodWnd(_m_fruitPlatterItemList[firstMakeIndex]);
            }
            );
        }

        #region 果盘制作栏
        /// <summary>
        /// Three cases: no selection opens the bar under the entry, clicking the selected entry
        /// closes it, and clicking another entry moves the bar and selection there.
        /// </summary>
        private void _onClickFoodWnd(GUIWndFruitPlatterItem _wnd)
        {
            if (_wnd == null)
            {
                return;
            }
            if (_m_fruitPlatterItemSelect == null)
            {
                showPlatterMakeBar(_wnd.fruitPlateExchangeInfo, _wnd.Index);
                refreshBarPos(_wnd.rectTransform);
                _m_fruitPlatterItemSelect = _wnd;
            }
            else if (_m_fruitPlatterItemSelect == _wnd)
            {
                if (_m_fruitPlatterMakeBar != null)
                {
                    _m_fruitPlatterMakeBar.hideWnd();
                    _m_fruitPlatterMakeBar.onValueChg = null;
                }
                _m_fruitPlatterItemSelect.refreshNum(1);
                _m_fruitPlatterItemSelect = null;
            }
            else
            {
                // The old entry's preview is reset to 1 before the selection moves, so only the
                // selected entry ever shows a multiplied preview.
                _m_fruitPlatterItemSelect.refreshNum(1);
                showPlatterMakeBar(_wnd.fruitPlateExchangeInfo, _wnd.Index);
                refreshBarPos(_wnd.rectTransform);
                _m_fruitPlatterItemSelect = _wnd;
            }
        }
        /// <summary>
        /// The first call instantiates the bar from the monoPlatterMakeBar template and parents it
        /// under the list; later calls reuse that instance and only move and refill it.
        /// </summary>
        private void showPlatterMakeBar(FruitPlateExchangeInfo _fruitPlateExchangeInfo ,int _index)
        {
            if (_m_fruitPlatterMakeBar == null)
            {
                GUIMonoSkin guiMonoSkin = GameObject.Instantiate(monoPlatterMakeBar);
                if (guiMonoSkin != null)
                {
                    _m_fruitPlatterMakeBar = new GUIWndFruitPlatterMakeBar(guiMonoSkin);
                    if (_m_fruitPlatterMakeBar.rectTransform == null)
                    {
                        return;
                    }
                    _m_fruitPlatterMakeBar.rectTransform.SetParent(platterItemParent);
                    _m_fruitPlatterMakeBar.rectTransform.localPosition = Vector3.zero;
                    _m_fruitPlatterMakeBar.rectTransform.localScale = Vector3.one;
                    // Sibling index _index puts the bar directly after the clicked entry in the
                    // list layout.
                    _m_fruitPlatterMakeBar.rectTransform.SetSiblingIndex(_index);
                    _m_fruitPlatterMakeBar.showWnd();
                    _m_fruitPlatterMakeBar.setInfo(_fruitPlateExchangeInfo);
                    // The bar reports value changes through onValueChg, which rescales the
                    // selected entry's preview.
                    _m_fruitPlatterMakeBar.onValueChg = onValueChg;
                }				
            }
            else
            {
                if (_m_fruitPlatterMakeBar.rectTransform != null)
                {
                    _m_fruitPlatterMakeBar.rectTransform.SetSiblingIndex(_index);
                }				
                _m_fruitPlatterMakeBar.showWnd();
                _m_fruitPlatterMakeBar.setInfo(_fruitPlateExchangeInfo);
                _m_fruitPlatterMakeBar.onValueChg = onValueChg;
            }
        }
        //刷新滚动
        private void refreshBarPos(RectTransform _rectTransform)
        {
            // Deferred one update so the bar has been laid out at its new sibling position before
            // its height is read.
            MGTask.doInNextUpdate(() =>
            {
                if (_rectTransform == null || _m_fruitPlatterMakeBar == null || _m_fruitPlatterMakeBar.rectTransform == null || scroll == null || scroll.viewport == null || scroll.content == null)
                {
                    return;
                }
                // scrollBarOffset is the content scroll that puts the bar's lower edge, with space
                // above and below it, at the viewport bottom; with entry y -300, height 100, pivot
                // 0.5, space 10, bar 200 and viewport 400 it is 170.
                float scrollBarOffset = -(_rectTransform.anchoredPosition.y - _rectTransform.rect.height * (1 - _rectTransform.pivot.y) - space - _m_fruitPlatterMakeBar.rectTransform.rect.height - space + scroll.viewport.rect.height);
                // If the content is already scrolled at least that far the bar is visible, so the
                // view only ever scrolls down here; in the example, a content y of 200 returns
                // while 100 scrolls to 1 - 170/600 ≈ 0.72.
                if (scrollBarOffset < scroll.content.anchoredPosition.y)
                {
                    return;
                }
                float scrollMaxOffset = scroll.content.rect.height - scroll.viewport.rect.height;
                //默认1 代表可滚动的内容一直在可显示的区域 滚动到最上面
                float normalizedPosition = 1 - scrollBarOffset / scrollMaxOffset;
                scroll.verticalNormalizedPosition = normalizedPosition;
            });
        }
        #endregion

        #region 物品刷新
        /// <summary>
        /// Any earlier task is discarded first, so at most one timer is alive; none is created
        /// before the window object exists.
        /// </summary>
        private void _initUpdateTask()
        {
            _discardUpdateTask();
            _m_isRefresh = false;
            if (wnd != null)
            {
                _m_refreshTimerTask = NPMonoTaskTimerAction.makeFrameTask(_onTimerUpdate, 1.0f);
            }
        }

        private void _discardUpdateTask()
        {
            if (_m_refreshTimerTask != null)
            {
                _m_refreshTimerTask.discard();
            }
            _m_refreshTimerTask = null;
        }

        private void _onTimerUpdate()
        {
            // The refresh timestamp is compared with whole seconds since startup; _m_isRefresh
            // makes the overlay appear once, until refreshAllPlatter restarts the task after a
            // platter-info message.
            if(ModelUtil.generalFruitComponent.timeRefrshPlate - (long) Time.realtimeSinceStartup <= 0 && _m_isRefresh == false)
            {
                WCGSingleton<MGGame>.instance.showReconnecting(5);
                _m_isRefresh = true;
            }
        }
        #endregion

        #region MSG
        /// <summary>
        /// Fruit stock changed: the fruit list is rebuilt, the bar recomputes its maximum, and the
        /// selected entry's preview goes back to 1.
        /// </summary>
        private void _onFruitInfoChange(params object[] _params)
        {
            refreshFruitItem();
            if (_m_fruitPlatterMakeBar != null)
            {
                _m_fruitPlatterMakeBar.refreshMaxNum();
            }
            if(_m_fruitPlatterItemSelect != null)
            {
                _m_fruitPlatterItemSelect.refreshNum(1);
            }
        }

        /// <summary>
        /// The server sent new platter data: the player is notified, the whole list is rebuilt, and
        /// the overlay raised by _onTimerUpdate is closed.
        /// </summary>
        private void _onFruitPlatterInfoChange(params object[] _params)
        {
            MesMgr.instance.showOneBtnMes(WCGSingleton<TextTranslate>.instance.getLanguage("#1__activity_fruits_plate_refresh"),WCGSingleton<TextTranslate>.instance.getLanguage("#1_ok"),null);
            refreshAllPlatter();
            WCGSingleton<MGGame>.instance.quitReconnecting();
        }

        private void _onFruitPlatterCountChange(params object[] _params)
        {
            // _params[0] is expected to be the changed FruitPlateExchangeInfo; it is matched to an
            // entry by id, and the loop stops at the first match.
            FruitPlateExchangeInfo info = _params[0] as FruitPlateExchangeInfo;
            if (info != null)
            {
                for (int i = 0; i < _m_fruitPlatterItemList.Count; i++)
                {
                    GUIWndFruitPlatterItem item = _m_fruitPlatterItemList[i];
                    if (item != null && item.fruitPlateExchangeInfo != null && item.fruitPlateExchangeInfo.id == info.id)
                    {
                        item.RefreshExchangeCount(info.exchangeCount);
                        // The make bar is updated only when it belongs to this platter.
                        if (_m_fruitPlatterMakeBar != null && item == _m_fruitPlatterItemSelect)
                        {
                            _m_fruitPlatterMakeBar.setInfo(item.fruitPlateExchangeInfo);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the related festival window by queuing it on the service layer.
        /// </summary>
        private void _onClickGo(GameObject _go)
        {
            NPGUIQueueMgr.instance.AddNode
    (
    new NPGGUICustomWndQueueNode
    (
    "gui/act/festival.unity3d",
    "win_activity_festival_gather_cut_fruit_business",
    EALUIWndLayer.l7_service,
    null,
    0,
    null,
    true,
    false,
    true,
    true
    )
    );
        }

        /// <summary>
        /// Only positive values are forwarded, so a zero or negative bar value leaves the preview
        /// as it was.
        /// </summary>
        private void onValueChg(int _value)
        {
            if (_m_fruitPlatterItemSelect != null && _value > 0)
            {
                _m_fruitPlatterItemSelect.refreshNum(_value);
            }
        }

        #endregion
    }
}
