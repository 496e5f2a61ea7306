/*
 * Encodes and decodes the request with main order 204 and sub order 105, which carries a single
 * 64-bit line id. PutUnzipBuf writes that one long as the body and ReadUnzipBuf reads it back.
 * makeFullPackage puts the two order bytes in front of it, while readPackage reads the long
 * straight away without skipping any order bytes.
 */
namespace Hotfix.GC2GS.p204_PuzzleDiamondOp
{
    // 请求领取钻石解密line奖励
    // GC2GS_204_105_ReqTakeLineBox
    public class GC2GS_204_105_ReqTakeLineBox : ALBasicProtocolPack._IALProtocolStructure
    {
        // 线条Id
        private long lineId;

        public GC2GS_204_105_ReqTakeLineBox()
        {
            this.lineId = 0L;
        }

        public GC2GS_204_105_ReqTakeLineBox(long _lineId)
        {
            this.lineId = _lineId;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 105;
        }

        public long getLineId()
        {
            return this.lineId;
        }

        public void setLineId(long _lineId)
        {
            this.lineId = _lineId;
        }

        /// <summary>
        /// One long is 8 bytes, so the body is 8 and the full package is 10.
        /// </summary>
        public int GetBufSize()
        {
            return
                +8;
        }

        public int GetFullPackBufSize()
        {
            return GetBufSize() + 2;
        }

        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            // Returns before reading once a positive _finalPos has been reached, leaving lineId at
            // its earlier value. readPackage passes -1, so in that path the long is always read.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            this.lineId = _buf.getLong();
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putLong(this.lineId);
        }

        public byte[] makeFullPackage()
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf =
                ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
            l_buf.put(getMainOrder());
            l_buf.put(getSubOrder());
            PutUnzipBuf(l_buf);
            return l_buf.getBuf();
        }

        /// <summary>
        /// Writes 204, 105 and the line id into the caller's buffer. A null buffer is skipped.
        /// </summary>
        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) return;
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /// <summary>
        /// Body only: the 8 bytes of lineId, with no order codes.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(l_buf);
            return l_buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf = new ALBasicProtocolPack.ALProtocolBuf(_buf);

            ReadUnzipBuf(l_buf, -1);
        }

        public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("lineId").Append(":").Append(this.lineId.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
