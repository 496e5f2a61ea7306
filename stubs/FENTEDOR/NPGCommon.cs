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

        public static long getItemCount(EItemType _itemType, long _itemId, bool _withLimit = true)
        {
            return NPPlayer.instance.bagComp.getItem(_itemType, _itemId)?.count ?? 0;
        }

        public static long getItemCount(CommonItem _item) { return getItemCount(_item.itemType, _item.itemId); }

        public static long getItemQuality(EItemType _itemType, long _itemId) { return 0; }

        public static string getItemName(EItemType _itemType, long _itemId) { return "#item_" + _itemType + "_" + _itemId; }

        public static string getItemName(CommonItem _item) { return getItemName(_item.itemType, _item.itemId); }

        public static string addColorForRichText(string _text, UnityEngine.Color _color)
        {
            return _text;
        }
    }
}
