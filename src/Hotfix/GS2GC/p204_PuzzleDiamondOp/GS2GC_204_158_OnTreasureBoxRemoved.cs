/*
 * Carries one 64-bit instanceId under main order 204 and sub order 158, so the body is a single
 * 8-byte long. PutUnzipBuf and ReadUnzipBuf handle that field. The package methods either prepend
 * the two order bytes or send the body alone.
 */
using System.Linq;
using System.Text;


namespace Hotfix.GS2GC.p204_PuzzleDiamondOp
{
    public class GS2GC_204_158_OnTreasureBoxRemoved : ALBasicProtocolPack._IALProtocolStructure
    {
        private long instanceId;
        /// <summary>
        /// Zero is the default, and it remains if a bounded read ends before the field.
        /// </summary>
        public GS2GC_204_158_OnTreasureBoxRemoved() { this.instanceId = 0; }
        public GS2GC_204_158_OnTreasureBoxRemoved(long _instanceId)
        {
            this.instanceId = _instanceId;
        }
        public byte getMainOrder() { return 204; }
        public byte getSubOrder() { return 158; }
        public long getInstanceId() { return this.instanceId; }
        public void setInstanceId(long _instanceId) { this.instanceId = _instanceId; }
        public int GetBufSize()
        {
            int num = 0;
            // The size is fixed: 8 bytes for the long, or 10 for a full package.
            num += 8;
            return num;
        }
        public int GetFullPackBufSize()
        {
            int num = 0;
            num += this.GetBufSize();
            num += 2;
            return num;
        }
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            // If a positive _finalPos has already been reached, instanceId is left unchanged.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            this.instanceId = _buf.getLong();
        }
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putLong(this.instanceId);
        }
        public byte[] makeFullPackage()
        {
            // Two bytes beyond the body hold main order 204 and sub order 158 ahead of it.
            ALBasicProtocolPack.ALProtocolBuf tempBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(this.GetBufSize() + 2);
            tempBuf.put(getMainOrder());
            tempBuf.put(getSubOrder());
            this.PutUnzipBuf(tempBuf);
            return tempBuf.getBuf();
        }

        /// <summary>
        /// Writes the same 10 bytes into the caller's buffer rather than a new one; a null buffer
        /// is ignored.
        /// </summary>
        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
                return;
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }
        public byte[] makePackage()
        {
            // makePackage omits the order bytes, so its output pairs with readPackage, which reads
            // the body only.
            ALBasicProtocolPack.ALProtocolBuf tempBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(this.GetBufSize());
            this.PutUnzipBuf(tempBuf);
            return tempBuf.getBuf();
        }
        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf tempBuf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
            ReadUnzipBuf(tempBuf, -1);
        }
        public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }
        public override string ToString()
        {
            StringBuilder tempStr = new StringBuilder();
            tempStr.Append("{");
            tempStr.Append("instanceId").Append(":").Append(this.instanceId.ToString()).Append(", ");
            tempStr.Append("}");
            return tempStr.ToString();
        }
    }
}
