// Stand-in for the client's FENTEDOR.CommonCostItem: an item and a count, written in tables as
// "itemType:itemId:count", a list of them separated by ';'.
using System.Collections.Generic;

namespace FENTEDOR
{
    /// <summary>
    /// Parses a cost by splitting at its last colon: the text before goes to CommonItem.readFromStr
    /// and the number after becomes count, so "ITEM:5:3" gives item ITEM:5 and count 3; readList
    /// skips blank pieces between semicolons.
    /// </summary>
    public class CommonCostItem
    {
        /// <summary>A new cost has a blank item, which its maker fills in.</summary>
        public CommonItem item = new CommonItem();
        public long count;

        public CommonCostItem() { }

        public CommonCostItem(CommonItem _item, long _count)
        {
            item = _item;
            count = _count;
        }

        public CommonCostItem(Common.Common_ItemInfo _info)
            : this(new CommonItem { itemType = (CommonEnum.EItemType)_info.getItemType(), itemId = _info.getSubId() }, _info.getCount()) { }

        public static CommonCostItem readFromStr(string _str)
        {
            if (string.IsNullOrEmpty(_str))
                return null;
            CommonCostItem costItem = new CommonCostItem();
            costItem.ParseFromString(_str);
            return costItem;
        }

        public static List<CommonCostItem> readList(string _str)
        {
            List<CommonCostItem> list = new List<CommonCostItem>();
            foreach (string piece in (_str ?? "").Split(';'))
            {
                if (piece.Trim().Length > 0)
                    list.Add(readFromStr(piece));
            }
            return list;
        }

        public static List<CommonCostItem> MakeListFromString(string _str) { return readList(_str); }

        public void ParseFromString(string _str)
        {
            int last = _str.LastIndexOf(':');
            item = CommonItem.readFromStr(_str.Substring(0, last));
            count = long.Parse(_str.Substring(last + 1));
        }

        public override string ToString() { return item + ":" + count; }
    }
}
