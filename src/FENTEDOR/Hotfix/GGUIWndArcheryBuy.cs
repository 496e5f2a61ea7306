/*
 * Shows a two-tab window (shop and bag) for the CommonItem passed in when it opens. The bag tab
 * lists one pooled row per BagItem that NPGCommon.getDefectCommonItem returns for that item's type
 * and id. _onWndInitDoneMG reads the layout references and builds both tab wrappers, whose clicks
 * go to _onChgTab. On show, the row cache is created if absent, the starting tab is picked from
 * the bag count, the rows are rebuilt, and three bag messages are registered. Hide returns every
 * row to the cache, discards the cache and unregisters the same messages.
 */
using System.Collections.Generic;
using ALPackage;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GGUIWndArcheryBuy : NPGGUIWndCustom
    {

        /// <summary>
        /// Layout references. Each is overwritten in _onWndInitDoneMG from the window's named
        /// properties, and the as-casts leave it null when a property is missing or of another
        /// type.
        /// </summary>
        public GGUIMonoCommonTab tabShopMono;
        public GGUIMonoCommonTab tabBagMono;
        public FENTEDOR.CustomUI.GUIMonoSkin prefabItem;
        public RectTransform parentTrans;
        public GameObject shopTabShow;
        public GameObject bagTabShow;
        public GameObject bagNoItemShow;

        /// <summary>
        /// Pool of row windows. It is created on show when null and discarded and nulled on hide
        /// and discard, so each showing after a hide gets a fresh pool.
        /// </summary>
        private ShopBagItemWndCache _m_cSellItemCache;
        /// <summary>
        /// Rows currently taken from _m_cSellItemCache. Every entry is pushed back to that cache
        /// before the list is cleared or the cache is discarded.
        /// </summary>
        private List<GUIWndShopBagItem> _m_wBagItemWndList;

        private GGUIWndCommonTab _m_wTabShop;
        private GGUIWndCommonTab _m_wTabBag;
        /// <summary>
        /// Holds either _m_wTabShop or _m_wTabBag. It decides which panel is visible and whether
        /// the empty-bag placeholder may appear.
        /// </summary>
        private GGUIWndCommonTab _m_wCurrentSelectTab;
        /// <summary>
        /// The item whose bag entries are listed. It is set only when the show parameter is a
        /// CommonItem.
        /// </summary>
        private CommonItem _m_iDefectCommonItem;

        public GGUIWndArcheryBuy(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.Common) :
            base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // Any other parameter ends the show here, so no cache is built, no rows are refreshed
            // and no messages are registered.
            if(_customParam != null && _customParam is CommonItem)
            {
                _m_iDefectCommonItem = (CommonItem)_customParam;
            }
            else
            {
                return;
            }

            // Hide discards and nulls the cache, so this check rebuilds it on every show after a
            // hide.
            if(_m_cSellItemCache == null)
            {
                _m_cSellItemCache = new ShopBagItemWndCache(3, 20);
                _m_cSellItemCache.init(prefabItem);
            }

            // Opens on the shop tab when no matching bag entries exist, otherwise on the bag tab.
            // For example, zero entries selects _m_wTabShop.
            if(_getBagItemCount() == 0)
            {
                _m_wCurrentSelectTab = _m_wTabShop;
            }
            else
            {
                _m_wCurrentSelectTab = _m_wTabBag;
            }

            // Must follow the tab choice, because _refreshWnd applies the selection and the
            // placeholder from _m_wCurrentSelectTab.
            _refreshWnd();

            //逻辑消息
            WinMsg.RegisterMsg(WinMsgType.BagItemAdd, _onBagItemChg);
            // These registrations pair with the unregistrations in _onHideWndMG. Add, remove and
            // update all route to the same handler.
            WinMsg.RegisterMsg(WinMsgType.BagItemRemove, _onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.BagItemUpdate, _onBagItemChg);
        }

        protected override void _onHideWndMG()
        {
            // Rows go back to the pool before the pool itself is discarded. The list stays
            // allocated but empty for the next show.
            if(_m_wBagItemWndList != null && _m_cSellItemCache != null)
            {

                for(int t = 0; t < _m_wBagItemWndList.Count; ++t)
                {
                    _m_cSellItemCache.pushBackCacheItem(_m_wBagItemWndList[t]);
                }

                _m_wBagItemWndList.Clear();
                _m_cSellItemCache.discard();
                _m_cSellItemCache = null;
            }


            //逻辑消息
            WinMsg.UnregisterMsg(WinMsgType.BagItemAdd, _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.BagItemRemove, _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.BagItemUpdate, _onBagItemChg);
        }

        protected override void _onReset()
        {
        }

        /// <summary>
        /// Performs the same row teardown as hide, then also drops the row list and discards both
        /// tab wrappers built at init.
        /// </summary>
        protected override void _onDiscard()
        {
            if(_m_wBagItemWndList != null && _m_cSellItemCache != null)
            {

                for(int t = 0; t < _m_wBagItemWndList.Count; ++t)
                {
                    _m_cSellItemCache.pushBackCacheItem(_m_wBagItemWndList[t]);
                }

                _m_wBagItemWndList.Clear();
                _m_wBagItemWndList = null;
                _m_cSellItemCache.discard();
                _m_cSellItemCache = null;
            }

            if(_m_wTabShop != null)
            {
                _m_wTabShop.discard();
            }
            _m_wTabShop = null;

            if(_m_wTabBag != null)
            {
                _m_wTabBag.discard();
            }
            _m_wTabBag = null;

            _m_wCurrentSelectTab = null;

        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            tabShopMono = wnd.GetSingleProperty("tabShopMono") as GGUIMonoCommonTab;
            tabBagMono = wnd.GetSingleProperty("tabBagMono") as GGUIMonoCommonTab;
            prefabItem = wnd.GetSingleProperty("prefabItem") as FENTEDOR.CustomUI.GUIMonoSkin;
            parentTrans = wnd.GetSingleProperty("parentTrans") as RectTransform;
            shopTabShow = wnd.GetSingleProperty("shopTabShow") as GameObject;
            bagTabShow = wnd.GetSingleProperty("bagTabShow") as GameObject;
            bagNoItemShow = wnd.GetSingleProperty("bagNoItemShow") as GameObject;

            // A tab wrapper exists only when its mono reference resolved. Both tabs share
            // _onChgTab, which tells them apart by reference.
            if(tabShopMono != null)
            {
                _m_wTabShop = new GGUIWndCommonTab(tabShopMono);
                _m_wTabShop.onClickTab += _onChgTab;
            }
            if(tabBagMono != null)
            {
                _m_wTabBag = new GGUIWndCommonTab(tabBagMono);
                _m_wTabBag.onClickTab += _onChgTab;
            }

        }

        private void _refreshWnd()
        {
            // Passing true returns every existing row to the pool first, so the list is rebuilt
            // from scratch and each row is popped fresh.
            _refreshBagWnd(true);
            if(_m_wCurrentSelectTab == _m_wTabShop)
            {
                _m_wTabShop.setSelected(true, false);
                _m_wTabBag.setSelected(false, false);
                shopTabShow.setGameObjEnable(true);
                bagTabShow.setGameObjEnable(false);
            }
            else
            {
                _m_wTabShop.setSelected(false, false);
                _m_wTabBag.setSelected(true, false);
                bagTabShow.setGameObjEnable(true);
                shopTabShow.setGameObjEnable(false);
            }
            // Runs again after the tab is applied, because the call inside _refreshBagWnd happened
            // before the selected tab was shown.
            _refreshNoItemShow();
        }

        /// <summary>
        /// Syncs the row list with the current bag entries. With _needPushBack true, all rows are
        /// recycled first. With false, existing rows are kept and matched to entries by itemId, so
        /// only entries without a row take a new one from the pool.
        /// </summary>
        private void _refreshBagWnd(bool _needPushBack)
        {
            if(_m_iDefectCommonItem == null)
            {
                return;
            }

            if(_m_wBagItemWndList == null)
            {
                _m_wBagItemWndList = new List<GUIWndShopBagItem>();
            }

            if(_m_wBagItemWndList != null && _needPushBack)
            {

                for(int t = 0; t < _m_wBagItemWndList.Count; ++t)
                {
                    _m_cSellItemCache.pushBackCacheItem(_m_wBagItemWndList[t]);
                }

                _m_wBagItemWndList.Clear();
            }



            // Queried fresh on each refresh, so the rows follow the current bag contents rather
            // than a stored copy.
            List<BagItem> builder = NPGCommon.getDefectCommonItem(_m_iDefectCommonItem.itemType, _m_iDefectCommonItem.itemId);

            _refreshNoItemShow();

            if(builder == null)
            {
                return;
            }

            // Example: entries with item ids 5 and 7 and no rows yet pop two rows, each parented
            // under parentTrans at zero position and unit scale. A later refresh with false finds
            // both rows by id and only shows them and sets their data again.
            for(int t = 0; t < builder.Count; ++t)
            {
                GUIWndShopBagItem wnd = _getEnergyBagItemWnd(builder[t]);

                if(wnd == null)
                {
                    wnd = _m_cSellItemCache.popItem();
                    _m_wBagItemWndList.Add(wnd);
                    wnd.rectTransform.SetParent(parentTrans);
                    wnd.rectTransform.localPosition = Vector3.zero;
                    wnd.rectTransform.localScale = Vector3.one;
                }

                wnd.showWnd();
                wnd.setData(builder[t]);
            }

        }

        /// <summary>
        /// Linear search that returns the first row whose itemId equals the entry's itemId, or null
        /// when the list is missing or has no match.
        /// </summary>
        private GUIWndShopBagItem _getEnergyBagItemWnd(BagItem _bagItem)
        {
            if(_m_wBagItemWndList == null)
            {
                return null;
            }

            for(int t = 0; t < _m_wBagItemWndList.Count; ++t)
            {
                if(_m_wBagItemWndList[t].itemId == _bagItem.itemId)
                {
                    return _m_wBagItemWndList[t];
                }
            }

            return null;
        }

        /// <summary>
        /// Records the clicked tab and mirrors _refreshWnd's selection and panel switching without
        /// rebuilding rows. Any tab other than the shop tab is treated as the bag tab.
        /// </summary>
        private void _onChgTab(GGUIWndCommonTab _tab)
        {
            _m_wCurrentSelectTab = _tab;

            if(_tab == _m_wTabShop)
            {
                _m_wTabShop.setSelected(true, false);
                _m_wTabBag.setSelected(false, false);
                shopTabShow.setGameObjEnable(true);
                bagTabShow.setGameObjEnable(false);
            }
            else
            {
                _m_wTabShop.setSelected(false, false);
                _m_wTabBag.setSelected(true, false);
                bagTabShow.setGameObjEnable(true);
                shopTabShow.setGameObjEnable(false);
            }

            _refreshNoItemShow();
        }

        /// <summary>
        /// Handles add, remove and update messages alike. The first payload object must be a
        /// BagItem, otherwise the message is ignored.
        /// </summary>
        private void _onBagItemChg(params object[] _objs)
        {
            if(_objs == null || _objs.Length == 0)
            {
                return;
            }

            BagItem bagItem = _objs[0] as BagItem;

            if(bagItem == null)
            {
                return;
            }


            if(_m_wBagItemWndList == null)
            {
                return;
            }

            for(int t = 0; t < _m_wBagItemWndList.Count; ++t)
            {
                GUIWndShopBagItem wnd = _m_wBagItemWndList[t];

                if(wnd == null)
                {
                    continue;
                }

                // Only the first row with the same itemId is updated here. The refresh below then
                // re-sets data for every matching entry and adds rows for entries that have none.
                if(wnd.itemId == bagItem.itemId)
                {
                    wnd.setData(bagItem);
                    break;
                }
            }

            _refreshBagWnd(false);
            _refreshNoItemShow();
        }

        //bag item count
        private int _getBagItemCount()
        {
            if(_m_iDefectCommonItem == null)
            {
                return 0;
            }

            // A null or empty result counts as 0. Each call queries again instead of caching the
            // count.
            List<BagItem> arr = NPGCommon.getDefectCommonItem(_m_iDefectCommonItem.itemType, _m_iDefectCommonItem.itemId);
            if(arr == null || arr.Count <= 0)
            {
                return 0;
            }

            return arr.Count;
        }

        /// <summary>
        /// The placeholder is visible only when there are no matching bag entries and the bag tab
        /// is selected. On the shop tab it is always hidden.
        /// </summary>
        private void _refreshNoItemShow()
        {
            if(_getBagItemCount() == 0
                && _m_wCurrentSelectTab == _m_wTabBag)
            {
                bagNoItemShow.setGameObjEnable(true);
            }
            else
            {
                bagNoItemShow.setGameObjEnable(false);
            }
        }



    }
}
