// Stand-in for the client's helpers FENTEDOR.NPGCommon: item counts from the player's items,
// names and icons named after the item, rich-text colour tags.
using CommonEnum;

namespace FENTEDOR
{
    public static class NPGCommon
    {
        public static GSpriteIndex getItemIcon(CommonItem _item)
        {
            return null == _item ? null : new GSpriteIndex(_item.itemType + "_" + _item.itemId);
        }

        public static GSpriteIndex getItemIcon(EItemType _itemType, long _itemId) { return getItemIcon(new CommonItem { itemType = _itemType, itemId = _itemId }); }

        /// <summary>The item's big picture (a texture), named after the item.</summary>
        public static GTextureIndex getItemTexIcon(CommonItem _item)
        {
            return null == _item ? null : new GTextureIndex(_item.itemType + "_" + _item.itemId, "item");
        }

        public static long getItemCount(EItemType _itemType, long _itemId, bool _withLimit = true)
        {
            return NPPlayer.instance.bagComp.getItem(_itemType, _itemId)?.count ?? 0;
        }

        public static long getItemCount(CommonItem _item) { return getItemCount(_item.itemType, _item.itemId); }

        /// <summary>Whether the player holds _count of the item.</summary>
        public static bool isItemEnough(CommonItem _item, long _count, bool isCombineDelegate = false) { return null != _item && getItemCount(_item) >= _count; }

        /// <summary>Whether the player holds _count of the item (the pop-up for a shortfall is visual only).</summary>
        public static bool isItemEnough(EItemType _itemType, long _itemId, long _count = 1, bool _popNotEnough = false) { return getItemCount(_itemType, _itemId) >= _count; }

        /// <summary>The form with the shortfall pop-up's callbacks (the pop-up is visual only).</summary>
        public static bool isItemEnough(CommonCostItem _cost, bool _popNotEnough, bool _isNeedAlter, System.Action _onBuy, System.Action _onGet, System.Action _onClose) { return isItemEnough(_cost, _popNotEnough, _isNeedAlter); }

        /// <summary>Whether the player holds the cost (the pop-up for a shortfall is visual only).</summary>
        public static bool isItemEnough(CommonCostItem _cost, bool _popNotEnough = true, bool _isNeedAlter = false)
        {
            return null != _cost && null != _cost.item && getItemCount(_cost.item) >= _cost.count;
        }

        /// <summary>The bag items of the kind that make up for the item _subId of that kind: those whose use row (bag_item_use) gives it.</summary>
        public static System.Collections.Generic.List<BagItem> getDefectCommonItem(EItemType _itemType, long _subId)
        {
            return NPPlayer.instance.bagComp.getItemList(_itemType).FindAll(_i => GRefdataCoreMgr.instance.bagItemUseCore.getRef(_i.itemId, true)?.option_item_list?.Exists(_o => null != _o.item && _o.item.itemType == _itemType && _o.item.itemId == _subId) ?? false);
        }

        /// <summary>An item's quality, from the client's item row (0 without one).</summary>
        public static long getItemQuality(EItemType _itemType, long _itemId)
        {
            return EItemType.ITEM == _itemType ? GRefdataCoreMgr.instance.bagItemCore.getRef(_itemId, true)?.quality ?? 0 : 0;
        }

        public static string getItemName(EItemType _itemType, long _itemId) { return "#item_" + _itemType + "_" + _itemId; }

        public static string getItemName(CommonItem _item) { return getItemName(_item.itemType, _item.itemId); }

        public static string addColorForRichText(string _text, string _color) { return _text; }

        public static string addColorForRichText(string _text, UnityEngine.Color _color)
        {
            return _text;
        }
    }
}
