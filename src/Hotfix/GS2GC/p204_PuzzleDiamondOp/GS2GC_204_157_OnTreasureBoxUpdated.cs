/*
 * Carries one Puzzle_TreasureBox under main order 204 and sub order 157 as a 4-byte length
 * followed by the box's bytes. ReadUnzipBuf and PutUnzipBuf mirror each other. makeFullPackage
 * differs from makePackage only by the two leading order bytes.
 */
using System.Linq;
using System.Text;


namespace Hotfix.GS2GC.p204_PuzzleDiamondOp
{
    public class GS2GC_204_157_OnTreasureBoxUpdated : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix.HotfixCommon.Puzzle_TreasureBox box;
        /// <summary>
        /// The default constructor creates an empty box so that ReadUnzipBuf has an object to fill
        /// in place.
        /// </summary>
        public GS2GC_204_157_OnTreasureBoxUpdated() { this.box = new Hotfix.HotfixCommon.Puzzle_TreasureBox(); }
        public GS2GC_204_157_OnTreasureBoxUpdated(Hotfix.HotfixCommon.Puzzle_TreasureBox _box)
        {
            this.box = _box;
        }
        public byte getMainOrder() { return 204; }
        public byte getSubOrder() { return 157; }
        public Hotfix.HotfixCommon.Puzzle_TreasureBox getBox() { return this.box; }
        public void setBox(Hotfix.HotfixCommon.Puzzle_TreasureBox _box) { this.box = _box; }
        public int GetBufSize()
        {
            int num = 0;
            // For a box of 30 bytes this gives 4 + 30 = 34 body bytes, or 36 with the order bytes.
            num += 4 + this.box.GetBufSize();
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
            // A positive _finalPos marks where an enclosing structure ends; the -1 passed by
            // readPackage disables this check.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            int tempSize = 0;
            tempSize = _buf.getInt();
            int tempBufStart = _buf.getCurPos();
            this.box.ReadUnzipBuf(_buf, tempBufStart + tempSize);
            // Skipping to the declared end keeps later reads aligned even when the box stops short
            // of it.
            _buf.setPosition(tempBufStart + tempSize);
        }
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            // The prefix is written first so the reader knows the box's extent before decoding it.
            _buf.putInt(this.box.GetBufSize());
            this.box.PutUnzipBuf(_buf);
        }
        public byte[] makeFullPackage()
        {
            // The buffer is allocated at exactly GetBufSize() + 2 bytes, enough for the order pair
            // and the body.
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
        /// <summary>
        /// Each field is followed by ", ", including the last one.
        /// </summary>
        public override string ToString()
        {
            StringBuilder tempStr = new StringBuilder();
            tempStr.Append("{");
            tempStr.Append("box").Append(":").Append(this.box.ToString()).Append(", ");
            tempStr.Append("}");
            return tempStr.ToString();
        }
    }
}
