// Stand-in for the client's FENTEDOR.CommonItemData: an item and a count as the windows show it.
using CommonEnum;

namespace FENTEDOR
{
    public class CommonItemData
    {
        public EItemType itemType;
        public long subId;
        public long count;

        public CommonItemData(EItemType _itemType, long _subId, long _count)
        {
            itemType = _itemType;
            subId = _subId;
            count = _count;
        }

        public CommonItemData(CommonItem _item, long _count) : this(_item.itemType, _item.itemId, _count) { }

        public CommonItemData(Common.Common_ItemInfo _info) : this((EItemType)_info.getItemType(), _info.getSubId(), _info.getCount()) { }

        public EItemType getItemType() { return itemType; }
        public long getCount() { return count; }
        public GSpriteIndex getIcon() { return NPGCommon.getItemIcon(new CommonItem { itemType = itemType, itemId = subId }); }
        public void setCount(long _count) { count = _count; }

        public override string ToString() { return itemType + ":" + subId + "x" + count; }
    }
}
