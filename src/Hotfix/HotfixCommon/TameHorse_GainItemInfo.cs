/*
 * Pairs a millisecond timestamp with a Common_ItemInfo for protocol transfer. The item is written
 * behind a 4-byte length prefix and read back bounded by that prefix. After the item is read, the
 * position moves to the end of the prefixed slice so the outer read stays aligned. Unlike the
 * other containers here, the size methods return constants rather than asking the nested item for
 * its size.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.HotfixCommon
{
    public class TameHorse_GainItemInfo : ALBasicProtocolPack._IALProtocolStructure
    {
        private long gainTimeMs;
        private Common.Common_ItemInfo gainItem;

        public TameHorse_GainItemInfo()
        {
            this.gainTimeMs = 0;
            // Uses a non-null default item, because PutUnzipBuf and ReadUnzipBuf call into it and
            // the read fills this instance in place.
            this.gainItem = new Common.Common_ItemInfo();
        }

        /// <summary>
        /// Keeps the caller's item reference, so reading this structure overwrites that object.
        /// </summary>
        public TameHorse_GainItemInfo(long _gainTimeMs, Common.Common_ItemInfo _gainItem)
        {
            this.gainTimeMs = _gainTimeMs;
            this.gainItem = _gainItem;
        }

        public byte getMainOrder()
        {
            return 0;
        }
        public byte getSubOrder()
        {
            return 0;
        }

        public long getGainTimeMs()
        {
            return this.gainTimeMs;
        }
        public void setGainTimeMs(long _gainTimeMs)
        {
            this.gainTimeMs = _gainTimeMs;
        }






        public Common.Common_ItemInfo getGainItem()
        {
            return this.gainItem;
        }
        public void setGainItem(Common.Common_ItemInfo _gainItem)
        {
            this.gainItem = _gainItem;
        }







        /// <summary>
        /// A constant 32: 8 for gainTimeMs and 4 for the prefix leave 20 for the item, so this
        /// equals the bytes written only when gainItem.GetBufSize() is 20. makePackage allocates
        /// from this constant.
        /// </summary>
        public int GetBufSize()
        {
            return 32; ;
        }

        public int GetFullPackBufSize()
        {
            return 34; ;
        }

        /// <summary>
        /// The time comes first, then the prefixed item; setPosition after the nested read skips
        /// any bytes the item reader did not consume.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            gainTimeMs = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            int gainItemSize = _buf.getInt(); int gainItemReadBegin = _buf.getCurPos(); gainItem.ReadUnzipBuf(_buf, gainItemReadBegin + gainItemSize); _buf.setPosition(gainItemReadBegin + gainItemSize);
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(gainTimeMs);
            // The prefix uses the item's own GetBufSize, whereas this class's GetBufSize uses a
            // fixed figure.
            _buf.putInt(gainItem.GetBufSize()); gainItem.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(getMainOrder());
            buf.put(getSubOrder());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(buf, -1);
        }
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }


        public override String ToString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("{");
            stb.Append("gainTimeMs").Append(":").Append(gainTimeMs.ToString()).Append(", ");
            stb.Append("gainItem").Append(":").Append(gainItem.ToString()).Append(", ");
            stb.Append("}");
            return stb.ToString();
        }
    }
}
