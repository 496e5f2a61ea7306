/*
 * Runs a two-tab energy window with a shop tab and a bag tab, the bag tab listing the player's
 * fruit energy items as pooled GGUIWndEnergyBagItem rows. On show it creates the row cache if
 * needed, opens the bag tab when items exist and the shop tab otherwise, rebuilds the rows and
 * subscribes to three bag sync messages. Hide returns every row to the cache, discards the cache
 * and unsubscribes. Tab clicks switch selection and visible panels without rebuilding, while bag
 * messages update the matching row and add rows for newly listed items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GGUIWndEnergyBuy : NPGGUIWndCustom
    {


        public GGUIMonoCommonTab tabShopMono;
        public GGUIMonoCommonTab tabBagMono;
        public CustomUI.GUIMonoSkin prefabItem;
        public RectTransform parentTrans;


        public GameObject shopTabShow;
        public GameObject bagTabShow;
        public GameObject bagNoItemShow;

        /// <summary>
        /// Pool of row windows built from prefabItem. It is created on show and discarded on hide,
        /// so it is null between those.
        /// </summary>
        private GUIFruitEnergyBagItemWndCache _m_cSellItemCache;
        /// <summary>
        /// Rows currently placed under parentTrans; when built through _refreshBagWnd there is at
        /// most one row per item id.
        /// </summary>
        private List<GGUIWndEnergyBagItem> _m_wEnergyBagItemWndList;


        private GGUIWndCommonTab _m_wTabShop;
        private GGUIWndCommonTab _m_wTabBag;

        /// <summary>
        /// Holds _m_wTabShop or _m_wTabBag; any other value, including null, takes the bag branch
        /// in _refreshWnd.
        /// </summary>
        private GGUIWndCommonTab _m_wCurrentSelectTab;
        public GGUIWndEnergyBuy(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.Top)
            : base(_monoAssetPath, _monoObjName, _layer)
        {

        }
        protected override void _onShowWnd(object _customParam){
            // Built here rather than at init because hide discards it and the next show needs a
            // new one.
            if (_m_cSellItemCache==null) {
                _m_cSellItemCache = new GUIFruitEnergyBagItemWndCache(3,20);
                _m_cSellItemCache.init(prefabItem);
            }
            // Opens on the bag tab only when at least one fruit energy item is listed.
            if (_getBagItemCount() == 0) {
                _m_wCurrentSelectTab = _m_wTabShop;
            } else {
                _m_wCurrentSelectTab = _m_wTabBag;
            }
            _refreshWnd();
            // Subscribed after the first refresh, so rows exist before any sync message is
            // handled; hide removes the same three.
            WinMsg.RegisterMsg(WinMsgType.E_PLAYER_SYNC_NEW_ADD_ITEM,_onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.E_PLAYER_SYNC_ITEM,_onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.E_PLAYER_SYNC_ITEM_REMOVE,_onBagItemChg);
        }

        protected override void _onHideWndMG() {

            // Rows go back to the cache before it is discarded. The list object itself is kept for
            // the next show, unlike in _onDiscard.
            if (_m_wEnergyBagItemWndList != null && _m_cSellItemCache != null) {
                for (int i = 0; i < _m_wEnergyBagItemWndList.Count; i++) {
                    _m_cSellItemCache.pushBackCacheItem(_m_wEnergyBagItemWndList[i]);
                }
                _m_wEnergyBagItemWndList.Clear();
                _m_cSellItemCache.discard();
                _m_cSellItemCache = null;
            }
            WinMsg.UnregisterMsg(WinMsgType.E_PLAYER_SYNC_NEW_ADD_ITEM,_onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.E_PLAYER_SYNC_ITEM,_onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.E_PLAYER_SYNC_ITEM_REMOVE,_onBagItemChg);
        }
        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {

            // Same release as on hide, but the list is also dropped, so a later show starts from a
            // new list.
            if (_m_wEnergyBagItemWndList != null && _m_cSellItemCache != null) {
                for (int i = 0; i < _m_wEnergyBagItemWndList.Count; i++) {
                    _m_cSellItemCache.pushBackCacheItem(_m_wEnergyBagItemWndList[i]);
                }
                _m_wEnergyBagItemWndList.Clear();
                _m_wEnergyBagItemWndList = null;
                _m_cSellItemCache.discard();
                _m_cSellItemCache = null;
            }


            if (_m_wTabShop != null) {
                _m_wTabShop.discard();
            }
            _m_wTabShop = null;
            if (_m_wTabBag != null) {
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
            prefabItem = wnd.GetSingleProperty("prefabItem") as CustomUI.GUIMonoSkin;
            parentTrans = wnd.GetSingleProperty("parentTrans") as RectTransform;
            shopTabShow = wnd.GetSingleProperty("shopTabShow") as GameObject;
            bagTabShow = wnd.GetSingleProperty("bagTabShow") as GameObject;
            bagNoItemShow = wnd.GetSingleProperty("bagNoItemShow") as GameObject;
            // Each tab is created only when its mono is found. _refreshWnd and _onChgTab call both
            // tabs without null checks, so both monos must be present.
            if (tabShopMono != null) {
                _m_wTabShop = new GGUIWndCommonTab(tabShopMono);
                _m_wTabShop.onClickTab += _onChgTab;
            }

            if (tabBagMono != null) {
                _m_wTabBag = new GGUIWndCommonTab(tabBagMono);
                _m_wTabBag.onClickTab += _onChgTab;
            }
        }

        private void _refreshWnd()
        {
            // Bag rows are rebuilt even when the shop tab is selected, so switching tabs needs no
            // rebuild.
            _refreshBagWnd(true);
            if (_m_wCurrentSelectTab == _m_wTabShop) {
                _m_wTabShop.setSelected(true);
                _m_wTabBag.setSelected(false);
                ALUGUICommon.setGameObjEnable(shopTabShow,true);
                ALUGUICommon.setGameObjEnable(bagTabShow,false);
            } else {
                _m_wTabShop.setSelected(false);
                _m_wTabBag.setSelected(true);
                ALUGUICommon.setGameObjEnable(bagTabShow,true);
                ALUGUICommon.setGameObjEnable(shopTabShow,false);
            }
            _refreshNoItemShow();
        }
        /// <summary>
        /// With _needPushBack true, every row returns to the cache and the list is rebuilt from
        /// scratch. With false, existing rows are reused by item id and only items without a row
        /// pop a new one. Rows whose item leaves the list stay; each hides itself when its count
        /// reaches zero.
        /// </summary>
        private void _refreshBagWnd(bool _needPushBack) {
            if (_m_wEnergyBagItemWndList == null) {
                _m_wEnergyBagItemWndList = new List<GGUIWndEnergyBagItem>();
            }
            if (_needPushBack) {
                for (int i = 0; i < _m_wEnergyBagItemWndList.Count; i++) {
                    _m_cSellItemCache.pushBackCacheItem(_m_wEnergyBagItemWndList[i]);
                }
                _m_wEnergyBagItemWndList.Clear();
            }
            // Same query as _getBagItemCount. A null result leaves the list empty after a push
            // back.
            List<BagItem> _bagInfo = NPGCommon.getDefectCommonItem(CommonEnum.EItemType.FRUIT_ENERGY, HotfixConst.FRUIT_ENERGY_LAZY);
            // Runs before the rows are filled, which is fine because it reads the bag count
            // directly, not the row list.
            _refreshNoItemShow();
            if (_bagInfo == null) {
                return;
            }
            for (int i = 0; i < _bagInfo.Count; i++) {
                GGUIWndEnergyBagItem _item =  _getEnergyBagItemWnd(_bagInfo[i]);
                if ( _item == null){
                    _item = _m_cSellItemCache.popItem();
                    _m_wEnergyBagItemWndList.Add(_item);
                    // A popped row is moved under parentTrans with zero local position and unit
                    // scale before it is shown.
                    _item.rectTransform.SetParent(parentTrans);
                    _item.rectTransform.localPosition = Vector3.zero;
                    _item.rectTransform.localScale = Vector3.one;
                }
                // Example: on a fresh show with two listed items, both lookups miss, so two rows
                // are popped, added and shown. A later call with false finds both by id and only
                // sets their data again.
                _item.showWnd();
                _item.setData(_bagInfo[i]);
            }
        }
        /// <summary>
        /// Linear search by itemId. It returns null when no row matches or when the list has not
        /// been built yet.
        /// </summary>
        private GGUIWndEnergyBagItem _getEnergyBagItemWnd(BagItem _bagItem) {
            if (_m_wEnergyBagItemWndList == null) {
                return null;
            }
            for (int i = 0; i < _m_wEnergyBagItemWndList.Count; i++) {
                if (_m_wEnergyBagItemWndList[i].itemId == _bagItem.itemId) {
                    return _m_wEnergyBagItemWndList[i];
                }
            }
            return null;
        }
        private void _onChgTab(GGUIWndCommonTab _tab){
            _m_wCurrentSelectTab = _tab;
            if (_tab == _m_wTabShop) {
                _m_wTabShop.setSelected(true);
                _m_wTabBag.setSelected(false);
                ALUGUICommon.setGameObjEnable(shopTabShow,true);
                ALUGUICommon.setGameObjEnable(bagTabShow,false);
            } else {
                _m_wTabShop.setSelected(false);
                _m_wTabBag.setSelected(true);
                ALUGUICommon.setGameObjEnable(bagTabShow,true);
                ALUGUICommon.setGameObjEnable(shopTabShow,false);
            }
            _refreshNoItemShow();
        }
        /// <summary>
        /// The first argument must be a BagItem; anything else is ignored. After the matching row
        /// gets the new data, the list is refreshed without push back, so new items gain rows while
        /// existing rows stay.
        /// </summary>
        private void _onBagItemChg(params object[] _objs) {
            if (_objs == null || _objs.Length == 0) {
                return;
            }
            BagItem _chgItem = _objs[0] as BagItem;
            if (_chgItem == null) {
                return;
            }
            if (_m_wEnergyBagItemWndList == null) {
                return;
            }
            for (int i = 0; i < _m_wEnergyBagItemWndList.Count; i++) {
                GGUIWndEnergyBagItem _bagWnd = _m_wEnergyBagItemWndList[i];
                if (_bagWnd != null && _bagWnd.itemId == _chgItem.itemId) {
                     _bagWnd.setData(_chgItem);
                     break;
                }
            }
            _refreshBagWnd(false);
            _refreshNoItemShow();
        }
        /// <summary>
        /// Queries the bag on every call and treats a null list as 0.
        /// </summary>
        private int _getBagItemCount() {
            List<BagItem> _bagInfo = NPGCommon.getDefectCommonItem(CommonEnum.EItemType.FRUIT_ENERGY, HotfixConst.FRUIT_ENERGY_LAZY);
            if (_bagInfo == null || _bagInfo.Count <= 0) {
                return 0;
            }
            return _bagInfo.Count;
        }
        private void _refreshNoItemShow() {
            // Example: with the bag tab selected and no items the hint shows; with the shop tab
            // selected it stays hidden even for an empty bag.
            if (_getBagItemCount() == 0 && _m_wCurrentSelectTab == _m_wTabBag) {
                 ALUGUICommon.setGameObjEnable(bagNoItemShow,true);
            } else {
                 ALUGUICommon.setGameObjEnable(bagNoItemShow,false);
            }
        }
    }
}
