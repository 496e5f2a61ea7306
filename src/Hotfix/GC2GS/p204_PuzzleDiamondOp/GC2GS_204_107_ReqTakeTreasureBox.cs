/*
 * Encodes and decodes the request with main order 204 and sub order 107, which carries one 64-bit
 * instance id. The body is that id alone, written by PutUnzipBuf and read by ReadUnzipBuf. The
 * full package puts the two order bytes ahead of it. The layout matches sub order 106, so only the
 * sub order byte distinguishes the two.
 */
namespace Hotfix.GC2GS.p204_PuzzleDiamondOp
{
    // 请求领取老鼠探险
    // GC2GS_204_107_ReqTakeTreasureBox
    public class GC2GS_204_107_ReqTakeTreasureBox : ALBasicProtocolPack._IALProtocolStructure
    {
        /// <summary>
        /// The id that forms the whole body of this request; it is 0 until it is set.
        /// </summary>
        private long instanceId;

        public GC2GS_204_107_ReqTakeTreasureBox()
        {
            this.instanceId = 0L;
        }

        public GC2GS_204_107_ReqTakeTreasureBox(long _instanceId)
        {
            this.instanceId = _instanceId;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 107;
        }

        public long getInstanceId()
        {
            return this.instanceId;
        }

        public void setInstanceId(long _instanceId)
        {
            this.instanceId = _instanceId;
        }

        /// <summary>
        /// 8 bytes for the id; GetFullPackBufSize adds 2 for the order codes, giving 10.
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

        /// <summary>
        /// If a positive _finalPos has been reached, the id is not read and keeps its previous
        /// value. readPackage passes -1, so in that path the id is always read.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            this.instanceId = _buf.getLong();
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putLong(this.instanceId);
        }

        /// <summary>
        /// Produces 204, 107 and then the 8-byte id.
        /// </summary>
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
        /// Writes into a buffer the caller supplies instead of allocating; a null buffer returns
        /// with nothing written.
        /// </summary>
        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) return;
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(l_buf);
            return l_buf.getBuf();
        }

        /// <summary>
        /// Reads the id from the start of the wrapped bytes, with no order bytes skipped.
        /// </summary>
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
            sb.Append("instanceId").Append(":").Append(this.instanceId.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
