/*
 * Carries one 8-byte value named romantic, identified by order bytes 201 and 60, to or from an
 * ALProtocolBuf.
 */
using System.Text;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    public class GS2GC_201_060_OnUpdateRomantic : ALBasicProtocolPack._IALProtocolStructure
    {
        /// <summary>
        /// Left at 0 from the default constructor when a bounded read stops before it.
        /// </summary>
        private long romantic;

        public GS2GC_201_060_OnUpdateRomantic()
        {
            romantic = 0;
        }

        public GS2GC_201_060_OnUpdateRomantic(long _romantic)
        {
            romantic = _romantic;
        }

        public byte getMainOrder()
        {
            return 201;
        }

        public byte getSubOrder()
        {
            return 60;
        }

        public long getRomantic()
        {
            return romantic;
        }

        public void setRomantic(long _romantic)
        {
            romantic = _romantic;
        }

        /// <summary>
        /// A fixed 8 bytes for the single long, or 10 once the order bytes are counted.
        /// </summary>
        public int GetBufSize()
        {
            return 8;
        }

        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }

        /// <summary>
        /// The guard only matters for a positive _finalPos the cursor has already reached.
        /// readPackage passes -1, so the long is always read then.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            romantic = _buf.getLong();
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putLong(romantic);
        }

        /// <summary>
        /// Writes 201 and then 60 as header bytes, followed by the long, filling the 10 allocated
        /// bytes.
        /// </summary>
        public byte[] makeFullPackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)getMainOrder());
            _buf.put((byte)getSubOrder());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Relies on the caller's buffer having 10 bytes free at its current position. A null
        /// buffer is ignored.
        /// </summary>
        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if (null == _recBuf)
            {
                return;
            }

            _recBuf.put((byte)getMainOrder());
            _recBuf.put((byte)getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /// <summary>
        /// Writes the long without a header, matching what readPackage expects.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Reads the long from the array as it stands; the two order bytes must not be present.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf buffer = new ALBasicProtocolPack.ALProtocolBuf(_buf);
            ReadUnzipBuf(buffer, -1);
        }

        public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append("{");
            _sb.Append("romantic").Append(":").Append(romantic.ToString()).Append(", ");
            _sb.Append("}");

            return _sb.ToString();
        }
    }


}
