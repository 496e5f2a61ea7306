/*
 * Carries a mapId and two flags under main order 204 and sub order 164, laid out as an 8-byte long
 * followed by one byte per flag. PutUnzipBuf writes the flags as 1 or 0, and ReadUnzipBuf treats
 * any nonzero byte as true. A positive _finalPos is checked before each field, so a shorter
 * encoding leaves the later fields untouched. makeFullPackage puts the two order bytes first,
 * while makePackage and readPackage handle the body alone.
 */
using System.Linq;
using System.Text;


namespace Hotfix.GS2GC.p204_PuzzleDiamondOp
{
    public class GS2GC_204_164_OnMapClean : ALBasicProtocolPack._IALProtocolStructure
    {
        private long mapId;
        private bool isMapClean;
        private bool isGainMapCleanReward;
        /// <summary>
        /// The defaults are 0 and false, and they stay in place for any field a bounded read skips.
        /// </summary>
        public GS2GC_204_164_OnMapClean() { this.mapId = 0; this.isMapClean = false; this.isGainMapCleanReward = false; }
        public GS2GC_204_164_OnMapClean(long _mapId, bool _isMapClean, bool _isGainMapCleanReward)
        {
            this.mapId = _mapId;
            this.isMapClean = _isMapClean;
            this.isGainMapCleanReward = _isGainMapCleanReward;
        }
        public byte getMainOrder() { return 204; }
        public byte getSubOrder() { return 164; }
        public long getMapId() { return this.mapId; }
        public void setMapId(long _mapId) { this.mapId = _mapId; }
        public bool getIsMapClean() { return this.isMapClean; }
        public void setIsMapClean(bool _isMapClean) { this.isMapClean = _isMapClean; }
        public bool getIsGainMapCleanReward() { return this.isGainMapCleanReward; }
        public void setIsGainMapCleanReward(bool _isGainMapCleanReward) { this.isGainMapCleanReward = _isGainMapCleanReward; }
        public int GetBufSize()
        {
            int num = 0;
            num += 8;
            num += 1;
            // 8 + 1 + 1 = 10 body bytes, or 12 with the order bytes.
            num += 1;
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
            this.mapId = _buf.getLong();
            // With _finalPos = start + 8, only mapId is read and both flags keep their prior
            // values.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            // Any nonzero byte reads as true, so both 1 and 255 give true.
            this.isMapClean = _buf.get() != 0;
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            this.isGainMapCleanReward = _buf.get() != 0;
        }
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putLong(this.mapId);
            // Booleans go out as exactly 1 or 0, one byte each.
            _buf.put((byte)(this.isMapClean ? 1 : 0));
            _buf.put((byte)(this.isGainMapCleanReward ? 1 : 0));
        }
        public byte[] makeFullPackage()
        {
            // The 12-byte buffer receives the main order, the sub order, then the 10-byte body.
            ALBasicProtocolPack.ALProtocolBuf tempBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(this.GetBufSize() + 2);
            tempBuf.put(getMainOrder());
            tempBuf.put(getSubOrder());
            this.PutUnzipBuf(tempBuf);
            return tempBuf.getBuf();
        }

        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            // A null buffer makes this overload return without writing anything.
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
            // Reads with no bound, so all three fields are taken from the array.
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
            tempStr.Append("mapId").Append(":").Append(this.mapId.ToString()).Append(", ");
            tempStr.Append("isMapClean").Append(":").Append(this.isMapClean.ToString()).Append(", ");
            // bool.ToString() prints True or False here.
            tempStr.Append("isGainMapCleanReward").Append(":").Append(this.isGainMapCleanReward.ToString()).Append(", ");
            tempStr.Append("}");
            return tempStr.ToString();
        }
    }
}
