/*
 * Shows the reward choice for a finished puzzle map. On show, it reads the map's all-open reward
 * item, looks it up in the player's bag, and fills a list of pooled option sub-windows from that
 * bag item's option list. Clicking an option toggles it as the only selection. `_refresh` then
 * ungrays the confirm button when something is selected and sets the title text and icon. Confirm
 * sends the position of the selected option to the puzzle component and rolls the UI back.
 * `_onWndInitDoneMG` must run before any show, because it creates the item cache, the sub-window
 * list and the icon sprite wrapper that the other methods use.
 */
using System.Collections.Generic;
using ALPackage;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleMapDoneReward : NPGGUIWndCustom
    {
        public RectTransform
            itemParent; //!< 道具父节点

        public GUIMonoSkin
            prefabBuffLuckItem; //!< buff好运道具mono

        public GameObject
            btnSure; //确定按钮

        public Image
            imgIcon; //!< 背景图标
        public TextEx
            txtName; //!< 奖的名字

        public Image imgBtn; //按钮图片

        private GUIPuzzleMapDoneRewardItemWndCache
            _m_cacheItem; //!< 缓存

        private List<GUIWndPuzzleMapDoneRewardItem>
            _m_wndItemList; //wnd列表

        private List<CommonCostItem>
            _m_commonCostItemList =
                new List<CommonCostItem>(); //!< 通用道具列表

        private BagItem _m_bagItem; //背包道具

        private GuiWndSprite _m_wIconWnd; //背景图wnd

        public GUIWndPuzzleMapDoneReward(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.THREE_SETUP_LAYER)
            : base(_monoAssetPath, _monoObjName, _layer) { }

        /// <summary>
        /// Nothing is built if the map config, its all-open reward entry or that entry's item is
        /// missing, or if the bag has no matching item. In that case the window shows with no
        /// options.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            PuzzleMapRefObj mapRefObj = ModelUtil.puzzleComponent.getPuzzleMapRefObj();
            if (mapRefObj == null || mapRefObj.open_all_reward_item == null ||
                null == mapRefObj.open_all_reward_item.item)
            {
                return;
            }

            _m_bagItem = NPPlayer.instance.bagComp.GetItem(mapRefObj.open_all_reward_item.item.itemId, false);
            if (_m_bagItem == null)
            {
                return;
            }

            if (_m_commonCostItemList == null)
                _m_commonCostItemList =
                    new List<CommonCostItem>(); //初始化通用道具列表

            // Clearing before `addRangeOptionItemList` keeps options from an earlier show from
            // piling up, since the same list object is reused.
            _m_commonCostItemList.Clear();

            _m_bagItem.addRangeOptionItemList(_m_commonCostItemList); //添加通用道具到列表

            //加载道具
            for (int i = 0; i < _m_commonCostItemList.Count; i++)
            {
                CommonCostItem itemMap = _m_commonCostItemList[i];
                // Null entries and entries without an item get no sub-window. Positions in
                // `_m_wndItemList` therefore count only the options that were actually built.
                if (null == itemMap)
                {
                    continue;
                }

                if (null == itemMap.item)
                {
                    continue;
                }

                GUIWndPuzzleMapDoneRewardItem item =
                    _m_cacheItem.popItem(); //从缓存池子取一个

                // The sub-window is tracked before it is set up, so `_onHideWndMG` returns it to
                // the cache whatever happens below.
                _m_wndItemList.Add(item);

                item.rectTransform.SetParent(itemParent);

                item.rectTransform.localPosition = Vector3.zero;
                item.rectTransform.localScale = Vector3.one;
                GameObject go = item.getGameObj();
                if (null != go && null != go.transform)
                {
                    // Moving each new sub-window to the last sibling keeps the on-screen order the
                    // same as the option list order under `itemParent`.
                    go.transform.SetAsLastSibling();
                }

                // `showWnd`, `setInfo` and `setIsSelect(false)` each re-render the sub-window. The
                // selection is reset because a pooled sub-window may still be marked from an
                // earlier use.
                item.showWnd();
                item.setInfo(itemMap);
                item.setIsSelect(false);

                // Setting the callback to null before adding the handler leaves a reused pooled
                // sub-window with exactly one `_onClickWnd` subscription.
                item.OnClickItem = null;
                item.OnClickItem += _onClickWnd;

                // A border pack the player already owns is hidden, but it stays in
                // `_m_wndItemList`, so it still takes up a position that counts on confirm.
                if (itemMap.item.itemType == CommonEnum.EItemType.BORDER_PACK)
                {
                    PlayerIconBgkInfo iconBgkInfo =
                        NPPlayer.instance.playerInfoComp.getPlayerIconBgkInfo(itemMap.item.itemId);
                    if (iconBgkInfo != null)
                    {
                        item.hideWnd();
                    }
                }
            }
            // With nothing selected yet, this call grays the confirm button and sets the title and
            // icon.
            _refresh();
        }

        /// <summary>
        /// Every shown sub-window goes back to the cache and the list is emptied, so the next show
        /// starts from zero items.
        /// </summary>
        protected override void _onHideWndMG()
        {
            if (_m_commonCostItemList != null)
                _m_commonCostItemList.Clear();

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
            if (_m_wIconWnd != null)
                _m_wIconWnd.discardTexture();
        }

        /// <summary>
        /// Sub-windows are returned before the cache is discarded, so the cache also disposes of
        /// those returned sub-windows.
        /// </summary>
        protected override void _onDiscard()
        {
            if (_m_wndItemList != null)
            {
                for (int i = 0; i < _m_wndItemList.Count; i++)
                {
                    if (_m_cacheItem != null)
                        _m_cacheItem.pushBackCacheItem(_m_wndItemList[i]);
                }
                _m_wndItemList.Clear();
            }

            if (_m_cacheItem != null)
                _m_cacheItem.discard();
            _m_cacheItem = null;

            if (_m_wIconWnd != null)
                _m_wIconWnd.discard();
            _m_wIconWnd = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            itemParent = wnd.GetSingleProperty("itemParent") as RectTransform;
            prefabBuffLuckItem = wnd.GetSingleProperty("prefabBuffLuckItem") as GUIMonoSkin;
            btnSure = wnd.GetSingleProperty("btnSure") as GameObject;
            imgIcon = wnd.GetSingleProperty("imgIcon") as Image; //!< 背景图标
            txtName = wnd.GetSingleProperty("txtName") as TextEx; //!< 奖的名字

            imgBtn = wnd.GetSingleProperty("imgBtn") as Image; //按钮图片

            // The cache is created only once, but the sub-window list and the sprite wrapper are
            // recreated on every init.
            if (_m_cacheItem == null)
            {
                _m_cacheItem = new GUIPuzzleMapDoneRewardItemWndCache(3, 100);
                _m_cacheItem.init(prefabBuffLuckItem);
            }
            _m_wndItemList = new List<GUIWndPuzzleMapDoneRewardItem>();

            _m_wIconWnd = new GuiWndSprite(imgIcon);

            MGUtil.combineBtnClick(btnSure, _onClickSelect);
        }

        //选择
        private void _onClickWnd(GUIWndPuzzleMapDoneRewardItem _wnd)
        {
            // Toggles the clicked option. If it becomes selected, every other option is cleared;
            // if it becomes unselected, all options are cleared. Example: with A selected,
            // clicking B selects B and clears A, and clicking B again leaves nothing selected.
            if (_wnd == null)
            {
                return;
            }
            _wnd.setIsSelect(!_wnd.IsSelect);
            if (_wnd.IsSelect == true)
            {
                foreach (var itemWnd in _m_wndItemList)
                {
                    if (itemWnd != _wnd)
                    {
                        itemWnd.setIsSelect(false);
                    }
                }
            }
            else
            {
                foreach (var itemWnd in _m_wndItemList)
                {
                    itemWnd.setIsSelect(false);
                }
            }
            _refresh();
        }

        //刷新
        private void _refresh()
        {
            // The confirm button is ungrayed when at least one option is selected. The icon is
            // taken from the bag item's id, looked up as a plain item type, whichever option is
            // picked.
            if (_m_wndItemList == null || _m_wndItemList.Count == 0)
            {
                return;
            }

            int count = 0;
            foreach (var itemWnd in _m_wndItemList)
            {
                if (itemWnd.IsSelect)
                {
                    count++;
                }
            }
            if (count >= 1)
            {
                GGameCommonInfo.disgrayImage(imgBtn);
            }
            else
            {
                GGameCommonInfo.grayImage(imgBtn);
            }

            ALUGUICommon.setLabelTxt(txtName,
                WCGSingleton<TextTranslate>.instance.getLanguage("#3_bag_item_name_8103")); //设置文本

            if (_m_wIconWnd != null && _m_bagItem != null)
            {
                _m_wIconWnd.showWnd();
                _m_wIconWnd.setTexture(NPGCommon.getItemIcon(CommonEnum.EItemType.ITEM, _m_bagItem.itemId));
            }
        }

        //点击选择
        private void _onClickSelect(GameObject _go)
        {
            // Finds the first selected position, which is the only one under the toggle rule in
            // `_onClickWnd`. With no selection, the click does nothing. Otherwise the position is
            // sent as a one-element list and the window is closed through the UI queue's escape
            // rollback.
            if (_m_wndItemList == null || _m_bagItem == null)
            {
                return;
            }
            int index = -1;
            for (int i = 0; i < _m_wndItemList.Count; i++)
            {
                if (_m_wndItemList[i].IsSelect)
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                ModelUtil.puzzleComponent.ReqTakeMapCleanReward(new List<int>() { index });
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            }
        }
    }
}
