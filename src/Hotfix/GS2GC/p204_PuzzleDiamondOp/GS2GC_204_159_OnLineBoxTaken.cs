/*
 * Carries one 64-bit boxId under main order 204 and sub order 159, encoded as a single 8-byte long
 * with no length prefix. Reading, writing and sizing all cover that one field. The package methods
 * differ only in whether the two order bytes come first.
 */
using System.Linq;
using System.Text;


namespace Hotfix.GS2GC.p204_PuzzleDiamondOp
{
    public class GS2GC_204_159_OnLineBoxTaken : ALBasicProtocolPack._IALProtocolStructure
    {
        private long boxId;
        /// <summary>
        /// boxId starts at zero and keeps that value if a bounded read stops before the field.
        /// </summary>
        public GS2GC_204_159_OnLineBoxTaken() { this.boxId = 0; }
        public GS2GC_204_159_OnLineBoxTaken(long _boxId)
        {
            this.boxId = _boxId;
        }
        public byte getMainOrder() { return 204; }
        public byte getSubOrder() { return 159; }
        public long getBoxId() { return this.boxId; }
        public void setBoxId(long _boxId) { this.boxId = _boxId; }
        public int GetBufSize()
        {
            int num = 0;
            // The body is always 8 bytes; GetFullPackBufSize adds 2 for a total of 10.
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
            // Stops before the read when a positive _finalPos has already been reached;
            // readPackage passes -1, so there the long is always read.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            this.boxId = _buf.getLong();
        }
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            // Must stay in step with ReadUnzipBuf, which reads the same single long.
            _buf.putLong(this.boxId);
        }
        public byte[] makeFullPackage()
        {
            ALBasicProtocolPack.ALProtocolBuf tempBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(this.GetBufSize() + 2);
            tempBuf.put(getMainOrder());
            tempBuf.put(getSubOrder());
            this.PutUnzipBuf(tempBuf);
            return tempBuf.getBuf();
        }

        /// <summary>
        /// Writes the same bytes as makeFullPackage(), but into a buffer the caller owns; a null
        /// buffer does nothing.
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
        /// <summary>
        /// Output looks like {boxId:42, }.
        /// </summary>
        public override string ToString()
        {
            StringBuilder tempStr = new StringBuilder();
            tempStr.Append("{");
            tempStr.Append("boxId").Append(":").Append(this.boxId.ToString()).Append(", ");
            tempStr.Append("}");
            return tempStr.ToString();
        }
    }
}
