// Stand-in for the client's FENTEDOR.CommonItem: an item kind and id, written in tables as
// "itemType:itemId" (the type by name or number).
using System;
using CommonEnum;

namespace FENTEDOR
{
    public class CommonItem
    {
        public EItemType itemType;
        public long itemId;

        public static CommonItem readFromStr(string _str)
        {
            if (string.IsNullOrEmpty(_str))
                return null;
            CommonItem item = new CommonItem();
            item.ParseFromString(_str);
            return item;
        }

        public void ParseFromString(string _str)
        {
            string[] parts = _str.Trim().Split(':');
            itemType = Enum.Parse<EItemType>(parts[0].Trim(), true);
            itemId = long.Parse(parts[1]);
        }

        public override string ToString() { return itemType + ":" + itemId; }
    }
}
