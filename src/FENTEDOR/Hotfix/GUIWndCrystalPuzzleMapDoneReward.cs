/*
 * Runs the map-clear reward picker. A factory creates the window. On show, the window reads the
 * current map's clear-reward item, fills a list from that bag item through addRangeOptionItemList,
 * and places one pooled row per entry. Rows come from a cache built once at init from the option
 * prefab, are parented under itemParent in list order, and return to the cache on hide. Clicking a
 * row toggles it and clears the others, so at most one is selected. _refresh grays the confirm
 * button while nothing is selected and draws the reward's name and icon. Confirm sends the
 * selected row's position and then calls the UI queue's Esc rollback.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using ALPackage;
using Hotfix;


namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 地图通关奖励领取界面(具体一段)
    /// </summary>
    public class GUIWndCrystalPuzzleMapDoneReward_Factory : ICustomWndFactory
    {
        /// <summary>
        /// Builds the window from the asset path, object name and layer the caller gives.
        /// </summary>
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndCrystalPuzzleMapDoneReward(_assetPath, _objName, _layer);
        }
    }



    /// <summary>
    /// 地图通关奖励领取界面
    /// </summary>
    public class GUIWndCrystalPuzzleMapDoneReward : NPGGUIWndCustom
    {
        public RectTransform itemParent;
        public CustomUI.GUIMonoSkin prefabBuffLuckItem;
        public UnityEngine.GameObject btnSure;
        public UnityEngine.UI.Image imgIcon;
        public TextEx txtName;
        public UnityEngine.UI.Image imgBtn;

        /// <summary>
        /// Pool of option rows, created once in _onWndInitDoneMG from prefabBuffLuckItem.
        /// </summary>
        private GUICrystalPuzzleMapDoneRewardItemWndCache _m_cacheItem;
        /// <summary>
        /// Rows currently shown, in the same order as _m_commonCostItemList, so a row's position in
        /// this list is the option index sent on confirm.
        /// </summary>
        private List<GUIWndCrystalPuzzleMapDoneRewardItem> _m_wndItemList;
        /// <summary>
        /// Bag entry for the map's clear-reward item. Its id supplies the icon in _refresh, and
        /// confirm does nothing while it is null.
        /// </summary>
        private BagItem _m_bagItem;
        private GuiWndSprite _m_wIconWnd;


        /// <summary>
        /// Scratch list refilled from the bag item on each show and cleared on hide.
        /// </summary>
        private List<CommonCostItem> _m_commonCostItemList = new List<CommonCostItem>();


        public GUIWndCrystalPuzzleMapDoneReward(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.LAYER_WIND)
            : base(_monoAssetPath, _monoObjName, _layer)
        {

        }







        /////////////////////// 继承接口 ///////////////////////////////////////
        protected override void _onShowWnd(object _customParam)
        {
            // A missing config level, or a reward item absent from the bag, ends the show before
            // any rows are built or _refresh runs.
            CrystalPuzzleMapRefObj _puzzleMapRefObj = ModelUtil.crystalPuzzleComponent.getCrystalPuzzleMapRefObj();
            if (_puzzleMapRefObj == null || _puzzleMapRefObj.open_all_reward_item == null || null == _puzzleMapRefObj.open_all_reward_item.item)
            {
                return;
            }

            _m_bagItem = NPPlayer.instance.bagComp.GetItem(_puzzleMapRefObj.open_all_reward_item.item.itemId, false);

            if (_m_bagItem == null)
            {
                return;
            }

            if(_m_commonCostItemList == null)
            {
                _m_commonCostItemList = new List<CommonCostItem>();
            }

            // Cleared before refilling so entries from an earlier show are not added a second
            // time.
            _m_commonCostItemList.Clear();

            _m_bagItem.addRangeOptionItemList(_m_commonCostItemList);

            for (int i = 0; i < _m_commonCostItemList.Count; i++)
            {
                CommonCostItem _costItem = _m_commonCostItemList[i];
                // Each pooled row is recorded in _m_wndItemList so hide can return it to the pool.
                GUIWndCrystalPuzzleMapDoneRewardItem _wndItem = _m_cacheItem.popItem();
                _m_wndItemList.Add(_wndItem);

                _wndItem.rectTransform.SetParent(itemParent);
                // Position and scale are reset after reparenting so a recycled row does not keep
                // its old transform.
                _wndItem.rectTransform.localPosition = Vector3.zero;
                _wndItem.rectTransform.localScale = UnityEngine.Vector3.one;

                GameObject item_obj = _wndItem.getGameObj();
                if (null != item_obj && null != item_obj.transform)
                {
                    // Moving each row to the last sibling keeps on-screen order equal to list
                    // order, which is also the order used for the option index.
                    item_obj.transform.SetAsLastSibling();
                }

                _wndItem.showWnd();

                _wndItem.setInfo(_costItem);
                // Every row starts unselected on each show.
                _wndItem.setIsSelect(false);
                // The callback is cleared before subscribing so a recycled row does not keep a
                // handler from its previous use and fire twice.
                _wndItem.OnClickItem = null;
                _wndItem.OnClickItem += _onClickWnd;
            }


            // Runs once after all rows exist, so the confirm button starts grayed with nothing
            // selected.
            _refresh();

        }

        protected override void _onHideWndMG()
        {

            if (_m_commonCostItemList != null)
            {
                _m_commonCostItemList.Clear();
            }


            // Rows go back to the pool and the list is emptied, so the next show builds its rows
            // from scratch.
            if (_m_wndItemList != null)
            {
                for (int i = 0; i < _m_wndItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_wndItemList[i]);
                }

                _m_wndItemList.Clear();
            }

        }

        protected override void _onReset()
        {
            if (null != _m_wIconWnd)
            {
                _m_wIconWnd.discardTexture();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_cacheItem != null)
            {
                _m_cacheItem.discard();
            }

            _m_cacheItem = null;

            if (_m_wndItemList != null)
            {
                for (int i = 0; i < _m_wndItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_wndItemList[i]);
                }

                _m_wndItemList.Clear();
            }


            if (null != _m_wIconWnd)
            {
                _m_wIconWnd.discard();
            }
            _m_wIconWnd = null;
        }



        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            this.itemParent = base.wnd.GetSingleProperty("itemParent") as RectTransform;
            this.prefabBuffLuckItem = base.wnd.GetSingleProperty("prefabBuffLuckItem") as CustomUI.GUIMonoSkin;
            this.btnSure = base.wnd.GetSingleProperty("btnSure") as GameObject;
            this.imgIcon = base.wnd.GetSingleProperty("imgIcon") as Image;
            this.txtName = base.wnd.GetSingleProperty("txtName") as TextEx;
            this.imgBtn = base.wnd.GetSingleProperty("imgBtn") as Image;

            if (_m_cacheItem == null)
            {
                _m_cacheItem = new GUICrystalPuzzleMapDoneRewardItemWndCache(3, 100);
                _m_cacheItem.init(prefabBuffLuckItem);
            }

            // The list is created here, so it is null before init; _refresh and _onClickSelect
            // check for that.
            _m_wndItemList = new List<GUIWndCrystalPuzzleMapDoneRewardItem>();
            _m_wIconWnd = new GuiWndSprite(imgIcon);

            MGUtil.combineBtnClick(btnSure, _onClickSelect);
        }
        /////////////////////// 继承接口 ///////////////////////////////////////




        private void _onClickWnd(GUIWndCrystalPuzzleMapDoneRewardItem _wnd)
        {
            if (null == _wnd)
            {
                return;
            }

            // Toggles the clicked row. If it became selected, every other row is cleared; if it
            // became unselected, all rows are cleared. Either way at most one row stays selected.
            _wnd.setIsSelect(!_wnd.IsSelect);
            if (_wnd.IsSelect == true)
            {
                foreach (var item in _m_wndItemList)
                {
                    if (item != _wnd)
                    {
                        item.setIsSelect(false);
                    }
                }
            }


            else
            {
                foreach (var item in _m_wndItemList)
                {
                    item.setIsSelect(false);
                }
            }



            _refresh();
        }




        private void _refresh()
        {
            // With no rows, nothing is drawn, including the button state.
            if (_m_wndItemList == null || _m_wndItemList.Count == 0)
            {
                return;
            }

            int totalSelect = 0;
            foreach (var item in _m_wndItemList)
            {
                if (item.IsSelect)
                {
                    totalSelect += 1;
                }
            }


            // Any selection lifts the gray from the button and none grays it. The click itself is
            // guarded separately in _onClickSelect.
            if (totalSelect >= 1)
            {
                GGameCommonInfo.disgrayImage(imgBtn);
            }
            else
            {
                GGameCommonInfo.grayImage(imgBtn);
            }


            // The name always comes from one fixed translation key, not from the bag item.
            ALUGUICommon.setLabelTxt(txtName,TextTranslate.instance.getLanguage("#3_bag_item_name_8104"));


            if (_m_wIconWnd != null && _m_bagItem != null)
            {
                _m_wIconWnd.showWnd();
                // The icon is looked up by the bag item's id.
                var _sprite = NPGCommon.getItemIcon(CommonEnum.EItemType.Item, _m_bagItem.itemId);

                _m_wIconWnd.setTexture(_sprite);
            }
        }



        private void _onClickSelect(GameObject _go)
        {
            if (_m_wndItemList == null || _m_bagItem == null)
            {
                return;
            }


            // Finds the first selected row, which is the only one since at most one can be
            // selected. For example, with three rows and the second one selected, selectIndex is 1
            // and the request carries [1].
            int selectIndex = -1;
            for (int i = 0; i < _m_wndItemList.Count; i++)
            {
                if (_m_wndItemList[i].IsSelect)
                {
                    selectIndex = i;
                    break;
                }
            }


            // With nothing selected the click does nothing, matching the grayed button.
            if (selectIndex != -1)
            {
                ModelUtil.crystalPuzzleComponent.ReqTakeMapCleanReward(new List<int>() { selectIndex });
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            }

        }



    }//END class.
} //END namespace
