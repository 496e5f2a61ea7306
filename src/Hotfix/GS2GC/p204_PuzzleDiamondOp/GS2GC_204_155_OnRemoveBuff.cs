/*
 * Carries one EPuzzleBuffType value under main order 204 and sub order 155, encoded as a single
 * 4-byte integer. PutUnzipBuf writes the enum's integer value and ReadUnzipBuf casts the integer
 * back. The package methods add or omit the two order bytes in front.
 */
using System.Linq;
using System.Text;


namespace Hotfix.GS2GC.p204_PuzzleDiamondOp
{
    public class GS2GC_204_155_OnRemoveBuff : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix.HotfixEnum.EPuzzleBuffType buffType;
        /// <summary>
        /// NONE is the default, and it stays in place if a bounded read ends before the field.
        /// </summary>
        public GS2GC_204_155_OnRemoveBuff() { this.buffType = Hotfix.HotfixEnum.EPuzzleBuffType.NONE; }
        public GS2GC_204_155_OnRemoveBuff(Hotfix.HotfixEnum.EPuzzleBuffType _buffType)
        {
            this.buffType = _buffType;
        }
        public byte getMainOrder() { return 204; }
        public byte getSubOrder() { return 155; }
        public Hotfix.HotfixEnum.EPuzzleBuffType getBuffType() { return this.buffType; }
        public void setBuffType(Hotfix.HotfixEnum.EPuzzleBuffType _buffType) { this.buffType = _buffType; }
        public int GetBufSize()
        {
            int num = 0;
            // The enum travels as an int, so the body is always 4 bytes and a full package is 6.
            num += 4;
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
            // Any integer is accepted, since a C# cast to an enum does not check that the value is
            // a named member; ToString then prints the number.
            this.buffType = (Hotfix.HotfixEnum.EPuzzleBuffType)_buf.getInt();
        }
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            // The cast uses the enum's numeric value, so changing the members' numbers changes
            // what goes on the wire.
            _buf.putInt((int)this.buffType);
        }
        public byte[] makeFullPackage()
        {
            // The extra 2 bytes hold the main and sub order, which are written before the body.
            ALBasicProtocolPack.ALProtocolBuf tempBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(this.GetBufSize() + 2);
            tempBuf.put(getMainOrder());
            tempBuf.put(getSubOrder());
            this.PutUnzipBuf(tempBuf);
            return tempBuf.getBuf();
        }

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
            tempStr.Append("buffType").Append(":").Append(this.buffType.ToString()).Append(", ");
            tempStr.Append("}");
            return tempStr.ToString();
        }
    }
}
