/*
 * Carries a freeDice count and a millisecond value under main order 204 and sub order 161, laid
 * out as a 4-byte int followed by an 8-byte long. ReadUnzipBuf reads the two fields in the same
 * order PutUnzipBuf writes them. It checks a positive _finalPos before each field, so a shorter
 * encoding leaves the later field at its current value. The package methods add or omit the two
 * order bytes.
 */
using System.Linq;
using System.Text;


namespace Hotfix.GS2GC.p204_PuzzleDiamondOp
{
    public class GS2GC_204_161_FreeDiceChged : ALBasicProtocolPack._IALProtocolStructure
    {
        private int freeDice;
        /// <summary>
        /// The code here only stores and transfers this long; nothing in this class converts it or
        /// counts it down.
        /// </summary>
        private long leftGainFreeChanceTimeMs;
        public GS2GC_204_161_FreeDiceChged() { this.freeDice = 0; this.leftGainFreeChanceTimeMs = 0; }
        public GS2GC_204_161_FreeDiceChged(int _freeDice, long _leftGainFreeChanceTimeMs)
        {
            this.freeDice = _freeDice;
            this.leftGainFreeChanceTimeMs = _leftGainFreeChanceTimeMs;
        }
        public byte getMainOrder() { return 204; }
        public byte getSubOrder() { return 161; }
        public int getFreeDice() { return this.freeDice; }
        public void setFreeDice(int _freeDice) { this.freeDice = _freeDice; }
        public long getLeftGainFreeChanceTimeMs() { return this.leftGainFreeChanceTimeMs; }
        public void setLeftGainFreeChanceTimeMs(long _leftGainFreeChanceTimeMs) { this.leftGainFreeChanceTimeMs = _leftGainFreeChanceTimeMs; }
        public int GetBufSize()
        {
            int num = 0;
            num += 4;
            // 4 bytes for freeDice plus 8 for the long give a 12-byte body and a 14-byte full
            // package.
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
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            this.freeDice = _buf.getInt();
            // If a bounded read ends right after freeDice, for example at _finalPos = start + 4,
            // the long is not read and keeps its previous value.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            this.leftGainFreeChanceTimeMs = _buf.getLong();
        }
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            // The field order here defines the wire layout; swapping these two calls would make
            // ReadUnzipBuf misread both fields.
            _buf.putInt(this.freeDice);
            _buf.putLong(this.leftGainFreeChanceTimeMs);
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
        /// Writes the order bytes and then the 12-byte body into the caller's buffer; a null buffer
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
            tempStr.Append("freeDice").Append(":").Append(this.freeDice.ToString()).Append(", ");
            tempStr.Append("leftGainFreeChanceTimeMs").Append(":").Append(this.leftGainFreeChanceTimeMs.ToString()).Append(", ");
            tempStr.Append("}");
            return tempStr.ToString();
        }
    }
}
