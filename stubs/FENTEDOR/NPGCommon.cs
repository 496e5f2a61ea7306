// Stand-in for the client's helpers FENTEDOR.NPGCommon: an item's icon is the sprite named after it.
namespace FENTEDOR
{
    public static class NPGCommon
    {
        public static GSpriteIndex getItemIcon(CommonItem _item)
        {
            return null == _item ? null : new GSpriteIndex(_item.itemType + "_" + _item.itemId);
        }
    }
}
