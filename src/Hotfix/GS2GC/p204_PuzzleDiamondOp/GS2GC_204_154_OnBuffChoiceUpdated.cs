/*
 * Carries one Puzzle_Buff value under main order 204 and sub order 154, writing it as a 4-byte
 * length followed by the buff's own encoding. GetBufSize, PutUnzipBuf and ReadUnzipBuf follow that
 * single layout. makeFullPackage adds the two order bytes in front, while makePackage and
 * readPackage send or read the body alone.
 */
using System.Linq;
using System.Text;


namespace Hotfix.GS2GC.p204_PuzzleDiamondOp
{
    public class GS2GC_204_154_OnBuffChoiceUpdated : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix.HotfixCommon.Puzzle_Buff buff;
        public GS2GC_204_154_OnBuffChoiceUpdated() { this.buff = new Hotfix.HotfixCommon.Puzzle_Buff(); }
        public GS2GC_204_154_OnBuffChoiceUpdated(Hotfix.HotfixCommon.Puzzle_Buff _buff)
        {
            this.buff = _buff;
        }
        public byte getMainOrder() { return 204; }
        public byte getSubOrder() { return 154; }
        public Hotfix.HotfixCommon.Puzzle_Buff getBuff() { return this.buff; }
        public void setBuff(Hotfix.HotfixCommon.Puzzle_Buff _buff) { this.buff = _buff; }
        public int GetBufSize()
        {
            int num = 0;
            // The 4 bytes are the length prefix. A buff whose own size is 20 gives 24 here and 26
            // from GetFullPackBufSize.
            num += 4 + this.buff.GetBufSize();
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
            int tempSize = 0;
            tempSize = _buf.getInt();
            int tempBufStart = _buf.getCurPos();
            // The buff is read in place into the existing object, bounded by the end that the
            // length prefix marks.
            this.buff.ReadUnzipBuf(_buf, tempBufStart + tempSize);
            // Moving to that end afterward keeps the cursor aligned even if the buff read fewer
            // bytes than the prefix declared.
            _buf.setPosition(tempBufStart + tempSize);
        }
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            // Written before the buff's bytes so the reader can find where the buff ends.
            _buf.putInt(this.buff.GetBufSize());
            this.buff.PutUnzipBuf(_buf);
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
        /// Writes into a buffer the caller owns instead of allocating one; a null buffer makes this
        /// a no-op.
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
            tempStr.Append("buff").Append(":").Append(this.buff.ToString()).Append(", ");
            tempStr.Append("}");
            return tempStr.ToString();
        }
    }
}
