/*
 * Arrow shop window with a shop tab and a bag tab. The bag tab lists the player's bag entries that
 * match the CommonItem given on show. Bag rows are pooled GUIWndShopBagItem windows parented under
 * parentTrans. Each full refresh returns every row to the pool and rebuilds the list from a fresh
 * bag query. The view opens on the bag tab when matching entries exist and on the shop tab
 * otherwise, and an empty-bag marker appears only on an empty bag tab. While shown, three bag
 * messages trigger a rebuild. Hiding returns the rows, discards the pool and unregisters those
 * messages, so every show starts from a new pool.
 */
using ALPackage;
using FENTEDOR;
using FENTEDOR.CustomUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using WCG;

namespace FENTEDOR.Hotfix
{
    public class GUIWndArrowShopBag_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndArrowShopBag(_assetPath, _objName, _layer);
        }
    }
    public class GUIWndArrowShopBag : NPGGUIWndCustom
    {
        public GGUIMonoCommonTab tabShopMono;
        public GGUIMonoCommonTab tabBagMono;
        public GUIMonoSkin prefabItem;
        public RectTransform parentTrans;
        public GameObject shopTabShow;
        public GameObject bagTabShow;
        public GameObject bagNoItemShow;




        /// <summary>
        /// Pool of row windows, created on first show with the bounds 3 and 20 and discarded on
        /// each hide.
        /// </summary>
        private ShopBagItemWndCache _m_cSellItemCache;
        /// <summary>
        /// Rows currently taken from the pool; each goes back to the pool before this list is
        /// cleared.
        /// </summary>
        private List<GUIWndShopBagItem> _m_wBagItemWndList;
        private GGUIWndCommonTab _m_wTabShop;
        private GGUIWndCommonTab _m_wTabBag;

        /// <summary>
        /// Tab whose panel is visible, compared by reference with _m_wTabShop; anything other than
        /// the shop tab is treated as the bag tab.
        /// </summary>
        private GGUIWndCommonTab _m_wCurrentSelectTab;

        /// <summary>
        /// Item from the show parameter; its itemType and itemId select which bag entries are
        /// listed and counted.
        /// </summary>
        private CommonItem _m_iDefectCommonItem;
        public GUIWndArrowShopBag(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.TOP_NORMAL) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // A parameter that is not a CommonItem returns before the pool is created, the rows
            // are built and the messages are registered.
            if(_customParam != null && _customParam is CommonItem)
            {
                _m_iDefectCommonItem = (CommonItem)_customParam;
            }
            else
            {
                return;
            }

            if (_m_cSellItemCache == null)
            {
                _m_cSellItemCache = new ShopBagItemWndCache(3, 20);
                _m_cSellItemCache.init(prefabItem);
            }

            // Example: zero matching entries selects the shop tab, and one or more selects the bag
            // tab.
            if(_getBagItemCount() == 0)
            {
                _m_wCurrentSelectTab = _m_wTabShop;
            }
            else
            {
                _m_wCurrentSelectTab = _m_wTabBag;
            }

                _refreshWnd();

            // All three bag messages route to _onBagItemChg while the view is shown; each is
            // unregistered in _onHideWndMG.
            WinMsg.RegisterMsg(WinMsgType.ePS_DEL_FROM_BAG, _onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.ePS_ADD_TO_BAG, _onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.ePS_FORCE_REFRESH_BAG, _onBagItemChg);
        }

        protected override void _onHideWndMG()
        {
            // Rows go back to the pool before it is discarded, and the pool is set to null so the
            // next show builds a new one.
            if (_m_wBagItemWndList != null && _m_cSellItemCache != null)
            {
                for (int i = 0; i < _m_wBagItemWndList.Count; ++i)
                {
                    _m_cSellItemCache.pushBackCacheItem(_m_wBagItemWndList[i]);
                }
                _m_wBagItemWndList.Clear();

                _m_cSellItemCache.discard();
                _m_cSellItemCache = null;
            }

            WinMsg.UnregisterMsg(WinMsgType.ePS_DEL_FROM_BAG, _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.ePS_ADD_TO_BAG, _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.ePS_FORCE_REFRESH_BAG, _onBagItemChg);
        }

        protected override void _onReset()
        {

        }

        /// <summary>
        /// Same teardown as hiding, plus the row list and both tab wrappers are released.
        /// </summary>
        protected override void _onDiscard()
        {
            if (_m_wBagItemWndList != null && _m_cSellItemCache != null)
            {
                for (int i = 0; i < _m_wBagItemWndList.Count; ++i)
                {
                    _m_cSellItemCache.pushBackCacheItem(_m_wBagItemWndList[i]);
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
            prefabItem = wnd.GetSingleProperty("prefabItem") as GUIMonoSkin;
            parentTrans = wnd.GetSingleProperty("parentTrans") as RectTransform;
            shopTabShow = wnd.GetSingleProperty("shopTabShow") as GameObject;
            bagTabShow = wnd.GetSingleProperty("bagTabShow") as GameObject;
            bagNoItemShow = wnd.GetSingleProperty("bagNoItemShow") as GameObject;

            // Both tabs report clicks to _onChgTab; _refreshWnd and _onChgTab call into both
            // wrappers, so the skin needs both tab monos.
            if (tabShopMono != null)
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
            // Rows are rebuilt before the tab state is applied, then the empty-bag marker is
            // updated for the chosen tab.
            _refreshBagWnd(true);
            if (_m_wCurrentSelectTab == _m_wTabShop)
            {
                _m_wTabShop.setSelected(true);
                _m_wTabBag.setSelected(false);
                ALUGUICommon.setGameObjEnable(shopTabShow,true);
                ALUGUICommon.setGameObjEnable(bagTabShow, false);

            }
            else
            {
                _m_wTabShop.setSelected(false);
                _m_wTabBag.setSelected(true);
                ALUGUICommon.setGameObjEnable(bagTabShow, true);
                ALUGUICommon.setGameObjEnable(shopTabShow, false);
            }

            _refreshNoItemShow();
        }

        /// <summary>
        /// Rebuilds the rows from the bag entries matching _m_iDefectCommonItem. With _needPushBack
        /// set, every current row returns to the pool first, so the lookup below only finds rows
        /// created earlier in this same pass.
        /// </summary>
        private void _refreshBagWnd(bool _needPushBack)
        {
            if (_m_iDefectCommonItem == null)
            {
                return;
            }

            if (_m_wBagItemWndList == null)
            {
                _m_wBagItemWndList = new List<GUIWndShopBagItem>();
            }

            if (_needPushBack)
            {
                for (int i = 0; i < _m_wBagItemWndList.Count; ++i)
                {
                    _m_cSellItemCache.pushBackCacheItem(_m_wBagItemWndList[i]);
                }
                _m_wBagItemWndList.Clear();
            }

            // The bag is queried on each call rather than cached, so the rows reflect the bag at
            // the moment of the refresh.
            List<BagItem> bagItemList = NPGCommon.getDefectCommonItem(_m_iDefectCommonItem.itemType, _m_iDefectCommonItem.itemId);
            _refreshNoItemShow();
            if (bagItemList == null)
            {
                return;
            }

            for (int i = 0; i < bagItemList.Count; i++)
            {
                // Two entries sharing an itemId land on one row, which ends up showing the later
                // entry.
                GUIWndShopBagItem bagItem = _getEnergyBagItemWnd(bagItemList[i]);
                if (bagItem == null)
                {
                    bagItem = _m_cSellItemCache.popItem();
                    _m_wBagItemWndList.Add(bagItem);
                    // A popped row is parented under parentTrans with its local position and scale
                    // reset, so it fits the list layout wherever it was before.
                    bagItem.rectTransform.SetParent(parentTrans);
                    bagItem.rectTransform.localPosition = Vector3.zero;
                    bagItem.rectTransform.localScale = Vector3.one;
                }
                // setData may hide the row again when the player's count for that item id is zero.
                bagItem.showWnd();
                bagItem.setData(bagItemList[i]);

            }
        }

        /// <summary>
        /// Linear search of the current rows by itemId; returns null when the list is missing or
        /// nothing matches.
        /// </summary>
        private GUIWndShopBagItem _getEnergyBagItemWnd(BagItem _bagItem)
        {
            if(_m_wBagItemWndList == null)
            {
                return null;
            }

            for(int i = 0; i < _m_wBagItemWndList.Count; ++i)
            {
                if(_m_wBagItemWndList[i].itemId == _bagItem.itemId)
                {
                    return _m_wBagItemWndList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Only switches tab selection and panels; the rows are not rebuilt on a tab change.
        /// </summary>
        private void _onChgTab(GGUIWndCommonTab _tab)
        {
            _m_wCurrentSelectTab = _tab;
            if (_tab == _m_wTabShop)
            {
                _m_wTabShop.setSelected(true);
                _m_wTabBag.setSelected(false);
                ALUGUICommon.setGameObjEnable(shopTabShow, true);
                ALUGUICommon.setGameObjEnable(bagTabShow, false);
            }
            else
            {
                _m_wTabShop.setSelected(false);
                _m_wTabBag.setSelected(true);
                ALUGUICommon.setGameObjEnable(bagTabShow, true);
                ALUGUICommon.setGameObjEnable(shopTabShow, false);
            }
            _refreshNoItemShow();
        }

        private void _onBagItemChg(params object[] _objs)
        {
            if (_objs == null || _objs.Length == 0)
            {
                return;
            }

            // Expects the changed BagItem as the first message argument; any other first argument
            // is ignored.
            BagItem bagItem = _objs[0] as BagItem;
            if (bagItem == null)
            {
                return;
            }

            if (_m_wBagItemWndList == null)
            {
                return;
            }

            // Updates the matching row in place; the refresh after it rebuilds the rows so items
            // no longer in the bag are dropped.
            for (int i = 0; i < _m_wBagItemWndList.Count; ++i)
            {
                GUIWndShopBagItem sellItem = _m_wBagItemWndList[i];
                if (sellItem != null && sellItem.itemId == bagItem.itemId)
                {
                    sellItem.setData(bagItem);
                    break;
                }
            }

            _refreshBagWnd(true);
            _refreshNoItemShow();
        }

        /// <summary>
        /// Counts matching bag entries with a fresh query; no item set, a null list or an empty
        /// list all give 0.
        /// </summary>
        private int _getBagItemCount()
        {
            if (_m_iDefectCommonItem == null)
            {
                return 0;
            }

            List<BagItem> bagItemList = NPGCommon.getDefectCommonItem(_m_iDefectCommonItem.itemType, _m_iDefectCommonItem.itemId);
            if (bagItemList == null || bagItemList.Count <= 0)
            {
                return 0;
            }

            return bagItemList.Count;
        }

        /// <summary>
        /// The empty-bag marker shows only when the bag tab is active and the count is 0; on the
        /// shop tab it is always hidden.
        /// </summary>
        private void _refreshNoItemShow()
        {
           if(_getBagItemCount() == 0 && _m_wCurrentSelectTab == _m_wTabBag)
            {
                ALUGUICommon.setGameObjEnable(bagNoItemShow, true);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(bagNoItemShow, false);
            }
        }
    }
}
