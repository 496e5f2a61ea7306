// Stand-in for the client's Common.Common_PlayerBaseInfo: the public face of a player (id,
// name, icon, VIP level). On the wire: long cid, string name, long icon, long iconBak, int vipLvl.
using ALBasicProtocolPack;

namespace Common
{
    public class Common_PlayerBaseInfo
    {
        private long cid;
        private string name = "";
        private long icon;
        private long iconBak;
        private int vipLvl;

        public long getCid() { return cid; }
        public string getName() { return name; }
        public long getIcon() { return icon; }
        public long getIconBak() { return iconBak; }
        public int getVipLvl() { return vipLvl; }

        public int GetBufSize() { return 28 + ALProtocolCommon.GetStringBufSize(name); }

        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            cid = _buf.getLong();
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            name = _buf.getString();
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            icon = _buf.getLong();
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            iconBak = _buf.getLong();
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            vipLvl = _buf.getInt();
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(cid);
            _buf.putString(name);
            _buf.putLong(icon);
            _buf.putLong(iconBak);
            _buf.putInt(vipLvl);
        }

        public override string ToString()
        {
            return "{cid:" + cid + ", name:" + name + ", icon:" + icon + ", iconBak:" + iconBak + ", vipLvl:" + vipLvl + ", }";
        }
    }
}
