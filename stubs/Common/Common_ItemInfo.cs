// Stand-in for the client's Common.Common_ItemInfo: an item stack (type, sub id, count) as the
// server sends it. Always 20 bytes on the wire: int itemType, long subId, long count.
using ALBasicProtocolPack;

namespace Common
{
    public class Common_ItemInfo
    {
        private int itemType;
        private long subId;
        private long count;

        public int getItemType() { return itemType; }
        public long getSubId() { return subId; }
        public long getCount() { return count; }

        public int GetBufSize() { return 20; }

        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            itemType = _buf.getInt();
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            subId = _buf.getLong();
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            count = _buf.getLong();
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(itemType);
            _buf.putLong(subId);
            _buf.putLong(count);
        }

        public override string ToString()
        {
            return "{itemType:" + itemType + ", subId:" + subId + ", count:" + count + ", }";
        }
    }
}
