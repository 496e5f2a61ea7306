/*
 * Encodes and decodes the request with main order 204 and sub order 106, whose only field is a
 * 64-bit instance id. PutUnzipBuf writes that id as an 8-byte body and ReadUnzipBuf reads it back.
 * The full form prepends the two order bytes, and both readPackage overloads start reading the id
 * at the current buffer position.
 */
namespace Hotfix.GC2GS.p204_PuzzleDiamondOp
{
    // 请求派老鼠去找好有宝箱
    // GC2GS_204_106_ReqSendTreasureHelp
    public class GC2GS_204_106_ReqSendTreasureHelp : ALBasicProtocolPack._IALProtocolStructure
    {
        // 宝箱实例ID
        private long instanceId;

        public GC2GS_204_106_ReqSendTreasureHelp()
        {
            this.instanceId = 0L;
        }

        public GC2GS_204_106_ReqSendTreasureHelp(long _instanceId)
        {
            this.instanceId = _instanceId;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 106;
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
        /// A single long makes an 8-byte body; with the order bytes the full size is 10.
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
        /// A positive _finalPos already reached leaves instanceId unchanged. The -1 passed by
        /// readPackage turns this check off.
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
        /// Allocates 10 bytes and writes 204, 106 and then the id, in that order. A reader must
        /// take the two order bytes before the id.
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
        /// Same layout as the allocating overload, but written into a buffer the caller supplies.
        /// Null is ignored.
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
        /// Expects the bytes to start directly with the id, because no order bytes are skipped
        /// before reading.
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
