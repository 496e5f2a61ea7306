/*
 * Shows the puzzle's basic reward pool and the reward for clearing the whole map, with one pooled
 * row per entry. Rows come from one cache built in the init hook and are tracked in a list. Show,
 * hide and discard each push every tracked row back into the cache and clear the list, so a second
 * show does not stack old rows. On show, pool rows go under itemParent with their chance as a
 * percentage, and map-clear option rows go under itemMapDoneParent with zero. Show relies on the
 * init hook having already created the cache and the list.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 基础奖励（迷雾解开前，迷雾解开后）
    /// 目前只有这两处奖励 所以写为一个窗口
    /// </summary>
    public class GUIWndPuzzleBasicReward : NPGGUIWndCustom
    {
        public RectTransform itemParent;
        public GUIMonoSkin prefabItem;

        //地图解开特殊奖励挂点
        public RectTransform itemMapDoneParent;
        
        /// <summary>
        /// Shared row pool. It is created once in _onWndInitDoneMG and is discarded only in
        /// _onDiscard, after the tracked rows have been returned to it.
        /// </summary>
        private GUIPuzzleBuffBasicRewardItemWndCache _m_cacheItem;
        /// <summary>
        /// Rows currently popped from the cache and on screen. Every popped row is added here so
        /// that hide, discard or the next show can return it.
        /// </summary>
        private List<GUIWndPuzzleBasicRewardItem> _m_PuzzleBasicRewardItemList;

        public GUIWndPuzzleBasicReward(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.WndLayerNormal) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // Returns rows left from an earlier show before rebuilding, so both refresh methods
            // start from empty parents.
            if (_m_PuzzleBasicRewardItemList != null)
            {
                for (int i = 0; i < _m_PuzzleBasicRewardItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBasicRewardItemList[i]);
                }
                _m_PuzzleBasicRewardItemList.Clear();
            }
            _refreshOpenReward();
            _refreshMapDoneReward();
        }

        protected override void _onHideWndMG()
        {
            if (_m_PuzzleBasicRewardItemList != null)
            {
                for (int i = 0; i < _m_PuzzleBasicRewardItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBasicRewardItemList[i]);
                }
                _m_PuzzleBasicRewardItemList.Clear();
            }
            
        }

        protected override void _onReset()
        {
            
        }

        protected override void _onDiscard()
        {
            if (_m_PuzzleBasicRewardItemList != null)
            {
                for (int i = 0; i < _m_PuzzleBasicRewardItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBasicRewardItemList[i]);
                }
                _m_PuzzleBasicRewardItemList.Clear();
            }
            // Rows are returned first so that the cache holds them when it is discarded.
            if (null != _m_cacheItem)
            {
                _m_cacheItem.discard();
            }
            _m_cacheItem = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.itemParent = this.wnd.GetSingleProperty("itemParent") as RectTransform;
            this.prefabItem = this.wnd.GetSingleProperty("prefabItem") as GUIMonoSkin;
            this.itemMapDoneParent = this.wnd.GetSingleProperty("itemMapDoneParent") as RectTransform;
            // The cache is built only once even if init runs again, but the tracked list is
            // recreated here each time.
            if (_m_cacheItem == null)
            {
                _m_cacheItem = new GUIPuzzleBuffBasicRewardItemWndCache(3, 100);
                _m_cacheItem.init(prefabItem);
            }
            _m_PuzzleBasicRewardItemList = new List<GUIWndPuzzleBasicRewardItem>();
        }

        //开启基础奖励
        private void _refreshOpenReward()
        {
            // Copies the config list so that sorting does not reorder the shared reference data.
            List<PuzzleItemPoolRefObj> tmpList = new List<PuzzleItemPoolRefObj>();
            tmpList.AddRange(HotfixRefdataCoreMgr.instance.puzzleItemPoolCore.refList);
            // Comparing b to a sorts by quality in descending order, so the highest quality comes
            // first. List.Sort is unstable, so rows of equal quality may appear in any order.
            tmpList.Sort((_a,_b) => CommonCostItemExternsion.getQuality(_b.item).CompareTo(CommonCostItemExternsion.getQuality(_a.item)));
            // Each entry's chance is its weight over this total. For example, weights 1 and 3 give
            // a total of 4, so the rows get 0.25 and 0.75, printed as 25% and 75%.
            int allWeight = 0;
            foreach (var powerItem in tmpList)
            {
                allWeight += powerItem.weight;
            }
            for (int i = 0; i < tmpList.Count; i++)
            {
                PuzzleItemPoolRefObj powerItem = tmpList[i];
                GUIWndPuzzleBasicRewardItem item = _m_cacheItem.popItem();
                _m_PuzzleBasicRewardItemList.Add(item);
                item.rectTransform.SetParent(itemParent);
                item.rectTransform.localPosition = Vector3.zero;
                item.rectTransform.localScale = Vector3.one;
                var go = item.getGameObj();
                if (null != go && null != go.transform)
                {
                    // Moving each new row to the last sibling places it after the rows before it,
                    // which keeps the sorted order in the layout.
                    go.transform.SetAsLastSibling();
                }
                item.showWnd();
                item.setInfo(powerItem.item,(float)powerItem.weight/allWeight);
            }
        }
        
        //迷雾解开特殊奖励
        private void _refreshMapDoneReward()
        {
            PuzzleMapRefObj puzzleMapRefObj = ModelUtil.puzzleComponent.getPuzzleMapRefObj();
            // If any link in the map config chain is missing, there is no clear reward and this
            // section stays empty.
            if (puzzleMapRefObj == null || null == puzzleMapRefObj.open_all_reward_item || null == puzzleMapRefObj.open_all_reward_item.item)
            {
                return;
            }
            // The clear reward is an item whose bag-use entry holds option_item_list; the entries
            // of that list become the rows.
            BagItemUseRefObj bagItemUseRefObj = GRefdataCoreMgr.instance.bagItemUseCore.getRef(puzzleMapRefObj.open_all_reward_item.item.itemId);
            if((bagItemUseRefObj==null)||(bagItemUseRefObj.option_item_list == null)){
                return;
            }

            List<CommonCostItem> tmpList = new List<CommonCostItem>();
            tmpList.AddRange(bagItemUseRefObj.option_item_list);
            for (int i = 0; i < tmpList.Count; i++)
            {
                CommonCostItem commonCostItem = tmpList[i];
                GUIWndPuzzleBasicRewardItem item = _m_cacheItem.popItem();
                _m_PuzzleBasicRewardItemList.Add(item);
                item.rectTransform.SetParent(itemMapDoneParent);
                item.rectTransform.localPosition = Vector3.zero;
                item.rectTransform.localScale = Vector3.one;
                var go = item.getGameObj();
                if (null != go && null != go.transform)
                {
                    go.transform.SetAsLastSibling();
                }

                item.showWnd();
                // These rows get a zero share, so they print 0%.
                item.setInfo(commonCostItem, 0);
            }
        }
    }
}
