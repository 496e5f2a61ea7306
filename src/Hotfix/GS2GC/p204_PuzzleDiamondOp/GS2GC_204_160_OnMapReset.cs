/*
 * Carries one 64-bit mapId under main order 204 and sub order 160 as a single 8-byte long. Sizing,
 * writing and reading cover only that field. The package methods place the two order bytes before
 * it or leave them out.
 */
using System.Linq;
using System.Text;


namespace Hotfix.GS2GC.p204_PuzzleDiamondOp
{
    public class GS2GC_204_160_OnMapReset : ALBasicProtocolPack._IALProtocolStructure
    {
        private long mapId;
        /// <summary>
        /// A fresh instance holds mapId 0 until readPackage or setMapId changes it.
        /// </summary>
        public GS2GC_204_160_OnMapReset() { this.mapId = 0; }
        public GS2GC_204_160_OnMapReset(long _mapId)
        {
            this.mapId = _mapId;
        }
        public byte getMainOrder() { return 204; }
        public byte getSubOrder() { return 160; }
        public long getMapId() { return this.mapId; }
        public void setMapId(long _mapId) { this.mapId = _mapId; }
        public int GetBufSize()
        {
            int num = 0;
            // 8 bytes for the long, giving a 10-byte full package.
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
            // Returns early without touching mapId when a positive _finalPos has been reached.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            this.mapId = _buf.getLong();
        }
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putLong(this.mapId);
        }
        public byte[] makeFullPackage()
        {
            // Sized to GetBufSize() + 2 so that the order bytes and the body fill it exactly.
            ALBasicProtocolPack.ALProtocolBuf tempBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(this.GetBufSize() + 2);
            tempBuf.put(getMainOrder());
            tempBuf.put(getSubOrder());
            this.PutUnzipBuf(tempBuf);
            return tempBuf.getBuf();
        }

        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            // A null buffer makes the call do nothing.
            if (_recBuf == null)
                return;
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }
        public byte[] makePackage()
        {
            // Writes the body alone, 8 bytes, with no order bytes in front.
            ALBasicProtocolPack.ALProtocolBuf tempBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(this.GetBufSize());
            this.PutUnzipBuf(tempBuf);
            return tempBuf.getBuf();
        }
        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf tempBuf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
            // Passing -1 disables the _finalPos checks, so the read relies on the buffer holding
            // all 8 bytes.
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
            tempStr.Append("}");
            return tempStr.ToString();
        }
    }
}
