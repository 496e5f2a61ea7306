/*
 * Shows the crystal puzzle reward preview in two sections built from one pool of row sub-windows.
 * Init binds the skin fields and creates the row cache once, seeded with the prefab. Every show
 * first hands all rows from the previous show back to the cache. It then fills the top section
 * from the item pool table and the lower section from the map's completion reward. Hide returns
 * the rows too, and discard returns them before disposing the cache itself. One list tracks the
 * rows of both sections, so every recycle path empties it completely.
 */
using System.Collections.Generic;
using ALPackage;
using UnityEngine;
using MG.CustomUI;
using UnityEngine.UI;
using Hotfix;

namespace FENTEDOR.Hotfix
{
    // 以下是工厂类相关
    public class GUIWndCrystalPuzzleBasicReward_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndCrystalPuzzleBasicReward(_assetPath, _objName, _layer);
		}
	}

	public class GUIWndCrystalPuzzleBasicReward : NPGGUIWndCustom
	{
		// GUIMonoSkin 自动绑定(修改后重新生成会自动更新)
		public RectTransform itemParent;
		public GUIMonoSkin prefabItem;
		public RectTransform itemMapDoneParent;

		/// <summary>
		/// Shared by both sections; a row popped from it stays with this window until it is pushed
		/// back.
		/// </summary>
		private GUICrystalPuzzleBuffBasicRewardItemWndCache _m_cacheItem;
		/// <summary>
		/// Every row currently on screen from either section, kept so that each one can be pushed
		/// back to the cache.
		/// </summary>
		private List<GUIWndCrystalPuzzleBasicRewardItem> _m_PuzzleBasicRewardItemList;

		public GUIWndCrystalPuzzleBasicReward(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.MSGBox):base(_monoAssetPath, _monoObjName, _layer)
		{}

		protected override void _onShowWnd(object _customParam)
		{
            // Recycling here keeps a repeated show from stacking new rows onto rows left from an
            // earlier one.
            if (_m_PuzzleBasicRewardItemList != null)
            {
                for (var i = 0; i < _m_PuzzleBasicRewardItemList.Count; i++)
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
                for (var i = 0; i < _m_PuzzleBasicRewardItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBasicRewardItemList[i]);
                }
                _m_PuzzleBasicRewardItemList.Clear();
            }
            
        }

		protected override void _onReset(){}
		protected override void _onDiscard()
		{
            if (_m_PuzzleBasicRewardItemList != null)
            {
                for (var i = 0; i < _m_PuzzleBasicRewardItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBasicRewardItemList[i]);
                }
                _m_PuzzleBasicRewardItemList.Clear();
            }
            // The rows are pushed back above before the cache is discarded, so the cache holds
            // them when it is torn down.
            if (_m_cacheItem != null)
            {
                _m_cacheItem.discard();
            }
            _m_cacheItem = null;
		}

		protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            itemParent = this.wnd.GetSingleProperty("itemParent") as RectTransform;
			prefabItem = this.wnd.GetSingleProperty("prefabItem") as GUIMonoSkin;
			itemMapDoneParent = this.wnd.GetSingleProperty("itemMapDoneParent") as RectTransform;

            if (_m_cacheItem == null)
            {
                // Created only once; later init passes reuse the existing cache and its template.
                _m_cacheItem = new GUICrystalPuzzleBuffBasicRewardItemWndCache(3, 100);
                _m_cacheItem.init(prefabItem);
            }
            _m_PuzzleBasicRewardItemList = new List<GUIWndCrystalPuzzleBasicRewardItem>();

        }

        private void _refreshOpenReward()
        {
            // Copies the table's list so that sorting does not reorder the shared reference data.
            List<CrystalPuzzleItemPoolRefObj> sortPoolList = new List<CrystalPuzzleItemPoolRefObj>();
            sortPoolList.AddRange(HotfixRefdataCoreMgr.instance.crystalPuzzleItemPoolCore.refList);
            // Compares b to a, so the rows run from highest quality to lowest.
            sortPoolList.Sort((_a, _b) => { return _b.item.getQuality().CompareTo(_a.item.getQuality()); });
            var totalWeight = 0;
            foreach (var _itemPool in sortPoolList)
            {
                totalWeight += _itemPool.weight;
            }

            // Each row shows its item and its weight as a share of the total: weights 30, 50 and
            // 20 give 0.3, 0.5 and 0.2.
            for (var i = 0; i < sortPoolList.Count; i++)
            {
                var _itemPool = sortPoolList[i];
                var item = _m_cacheItem.popItem();
                _m_PuzzleBasicRewardItemList.Add(item);
                item.rectTransform.SetParent(this.itemParent);
                item.rectTransform.localPosition = Vector3.zero;
                item.rectTransform.localScale = Vector3.one;
                GameObject _goItem = ((ALPackage._ATALBasicUISubWnd<CustomUI.GUIMonoSkin>)item).getGameObj();
                // Moving the popped row to the last sibling puts it after the rows already placed,
                // so on-screen order follows the sorted list even when a recycled row held another
                // position.
                if (null != _goItem && null != _goItem.transform)
                {
                    _goItem.transform.SetAsLastSibling();
                }
                item.showWnd();
                item.setInfo(_itemPool.item, (float)_itemPool.weight / (float)totalWeight);
            }
        }

        private void _refreshMapDoneReward()
		{
            // Any missing link in the chain from map to completion reward item to its use entry
            // leaves the lower section empty.
            CrystalPuzzleMapRefObj _refObj = ModelUtil.crystalPuzzleComponent.getCrystalPuzzleMapRefObj();
            if (null == _refObj || null == _refObj.open_all_reward_item || null == _refObj.open_all_reward_item.item)
            {
                return;
            }
            BagItemUseRefObj _useRefObj = GRefdataCoreMgr.instance.bagItemUseCore.getRef(_refObj.open_all_reward_item.item.itemId);
            if (null == _useRefObj || null == _useRefObj.option_item_list)
            {
                return;
            }
            var _showAwardInfo = new List<CommonCostItem>();
            // Each option of the reward item becomes a row; the share argument is 0 because these
            // rows carry no weight.
            _showAwardInfo.AddRange(_useRefObj.option_item_list);
            for (var i = 0; i < _showAwardInfo.Count; i++)
            {
                var _itemPool = _showAwardInfo[i];
                var item = _m_cacheItem.popItem();
                _m_PuzzleBasicRewardItemList.Add(item);
                item.rectTransform.SetParent(this.itemMapDoneParent);
                item.rectTransform.localPosition = Vector3.zero;
                item.rectTransform.localScale = Vector3.one;
                GameObject _goItem = ((ALPackage._ATALBasicUISubWnd<CustomUI.GUIMonoSkin>)item).getGameObj();
                if (null != _goItem && null != _goItem.transform)
                {
                    _goItem.transform.SetAsLastSibling();
                }
                item.showWnd();
                item.setInfo(_itemPool, 0);
            }
        }
    }
}
