/*
 * A container that fills a parent transform with pooled item windows built from one of three kinds
 * of data, and then adjusts those windows in place. Initialisation binds the item prefab and the
 * target transform and creates a pool with a minimum of 5 and a maximum of 100 items. Each
 * setShowData call returns every item currently shown to the pool, then pops one item per entry of
 * the new list and keeps them in _m_listItem in list order. The refresh, gray and highlight
 * methods act only on that list, so they affect whatever the last setShowData call produced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCommonItemContainer : NPGGUISubWndCustom
    {
        public GGUIMonoCommonItem prefabItem;
        public RectTransform transContainer;

        private GGUIWndCommonItemCache _m_wItemCache;
        /// <summary>
        /// Holds the shown items in the same order as the last list passed to setShowData;
        /// refreshCount depends on this order.
        /// </summary>
        private List<GGUIWndCommonItem> _m_listItem;

        public GUIWndCommonItemContainer(GUIMonoSkin _wnd) : base(_wnd)
        {
            this.initWnd();
        }

        protected override void _onShowWnd()
        {

        }

        protected override void _onHideWnd()
        {

        }

        protected override void _onReset()
        {

        }

        protected override void _onDiscard()
        {
            if (null != _m_wItemCache)
                _m_wItemCache.discard();
            _m_wItemCache = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            this.prefabItem = base.wnd.GetSingleProperty("prefabItem") as GGUIMonoCommonItem;
            this.transContainer = base.wnd.GetSingleProperty("transContainer") as RectTransform;
            this._m_listItem = new List<GGUIWndCommonItem>();
            this._m_wItemCache = new GGUIWndCommonItemCache(5, 100);
            // Without a prefab, init is skipped and the pool is left without a template.
            if (null != prefabItem)
                this._m_wItemCache.init(prefabItem);
        }

        public void setShowData(List<CommonItemData> _showList)
        {
            // The previous items are returned before new ones are popped, so they can be reused
            // for the new list; the list is cleared only after every item has been pushed back.
            for (var i=this._m_listItem.Count-1; i>=0;--i)
            {
                this._m_wItemCache.pushBackCacheItem(this._m_listItem[i]);
            }
            this._m_listItem.Clear();


            CommonItemData _itemData = null;
            for (int i = 0; i < _showList.Count; ++i)
            {
                _itemData = _showList[i];
                GGUIWndCommonItem _item = this._m_wItemCache.popItem();
                this._m_listItem.Add(_item);
                // Each item is re-parented under transContainer with zero local position and unit
                // scale before it is shown, whatever state it was in when pooled.
                _item.rectTransform.SetParent(this.transContainer);
                _item.rectTransform.localPosition = Vector3.zero;
                _item.rectTransform.localScale = Vector3.one;
                _item.showWnd();
                _item.setItemInfo(_itemData);
            }
        }

        /// <summary>
        /// Same flow as the CommonItemData overload, applied to item show data.
        /// </summary>
        public void setShowData(List<ItemShowData> _showList)
        {
            for (var i = this._m_listItem.Count - 1; i >= 0; --i)
            {
                this._m_wItemCache.pushBackCacheItem(this._m_listItem[i]);
            }
            this._m_listItem.Clear();

            ItemShowData _itemData = null;
            for (int i = 0; i < _showList.Count; ++i)
            {
                _itemData = _showList[i];
                GGUIWndCommonItem _item = this._m_wItemCache.popItem();
                this._m_listItem.Add(_item);
                _item.rectTransform.SetParent(this.transContainer);
                _item.rectTransform.localPosition = Vector3.zero;
                _item.rectTransform.localScale = Vector3.one;
                _item.showWnd();
                _item.setItemInfo(_itemData);
            }
        }

        /// <summary>
        /// Same flow again, filling each item straight from the common item info.
        /// </summary>
        public void setShowData(List<Common.Common_ItemInfo> _showList)
        {
            for (var i = this._m_listItem.Count - 1; i >= 0; --i)
            {
                this._m_wItemCache.pushBackCacheItem(this._m_listItem[i]);
            }
            this._m_listItem.Clear();

            Common.Common_ItemInfo _itemData = null;
            for (int i = 0; i < _showList.Count; ++i)
            {
                _itemData = _showList[i];
                GGUIWndCommonItem _item = this._m_wItemCache.popItem();
                this._m_listItem.Add(_item);
                _item.rectTransform.SetParent(this.transContainer);
                _item.rectTransform.localPosition = Vector3.zero;
                _item.rectTransform.localScale = Vector3.one;
                _item.showWnd();
                _item.setItemInfo(_itemData);
            }
        }

        /// <summary>
        /// Matches items by sub id only, so every shown item with that sub id gets the new count
        /// whatever its item type; the type and sub id are passed back unchanged.
        /// </summary>
        public void refreshSingleCount(CommonEnum.EItemType _itemType, Int64 _subId, Int32 _count)
        {
            if (null == this._m_listItem)
                return;
            foreach (var _item in this._m_listItem)
            {
                if (null == _item)
                    continue;
                if (_item.subId != _subId)
                    continue;
                _item.setItemInfo(_item.itemType, _item.subId, _count);
            }
        }
        
        //_coefficient系数
        public void refreshCount(List<ItemShowData> _showList, Int32 _coefficient)
        {
            // Items and data are paired by index, so nothing changes unless the list has exactly
            // as many entries as there are items shown.
            if (null == this._m_listItem ||
                null == _showList ||
                this._m_listItem.Count != _showList.Count)
                return;
            for (var i = 0; i < this._m_listItem.Count; ++i)
            {
                var _item = this._m_listItem[i];
                var _itemData = _showList[i];
                if (null == _item || null == _itemData || _itemData.countRange == null)
                    continue;
                // A fixed count shows a single number and a range uses the range text, both scaled
                // by the coefficient; for example, min 2 and max 5 with coefficient 3 shows 6 and
                // 15, while min 4 and max 4 shows just 12.
                if (_itemData.countRange.min == _itemData.countRange.max)
                {
                    _item.setNumShow((_itemData.countRange.min*_coefficient).ToLargeString());
                }
                else
                {
                    _item.setNumShow(WCGSingleton<TextTranslate>.instance.getLanguage("#1_range_count",
                        (_itemData.countRange.min*_coefficient).ToLargeString(),
                        (_itemData.countRange.max*_coefficient).ToLargeString()));
                }
            }
        }

        /// <summary>
        /// Affects only the items shown now; a later setShowData call does not reapply it here.
        /// </summary>
        public void setAllGray(bool _isGray)
        {
            if (null == this._m_listItem)
                return;
            foreach (var _item in this._m_listItem)
            {
                if (null == _item)
                    continue;
                _item.setGray(_isGray);
            }
        }

        public void setAllHighLight(bool _isHigh)
        {
            if (null == this._m_listItem)
                return;
            foreach (var _item in this._m_listItem)
            {
                if (null == _item)
                    continue;
                _item.setHighlight(_isHigh);
            }
        }
    }
}
