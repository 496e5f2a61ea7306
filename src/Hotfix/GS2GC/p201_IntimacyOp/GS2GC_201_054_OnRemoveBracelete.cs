/*
 * Carries one 8-byte id, identified by order bytes 201 and 54, and writes it to or reads it from
 * an ALProtocolBuf.
 */
using System.Text;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    public class GS2GC_201_054_OnRemoveBracelete : ALBasicProtocolPack._IALProtocolStructure
    {
        /// <summary>
        /// Set to 0 by the default constructor, and left at that value if ReadUnzipBuf returns
        /// before reading.
        /// </summary>
        private long braceletId;

        public GS2GC_201_054_OnRemoveBracelete()
        {
            braceletId = 0;
        }

        public GS2GC_201_054_OnRemoveBracelete(long _braceletId)
        {
            braceletId = _braceletId;
        }

        public byte getMainOrder()
        {
            return 201;
        }

        public byte getSubOrder()
        {
            return 54;
        }

        public long getBraceletId()
        {
            return braceletId;
        }

        public void setBraceletId(long _braceletId)
        {
            braceletId = _braceletId;
        }

        /// <summary>
        /// The whole body is the single long braceletId.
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
        /// The read is skipped only when a positive _finalPos has already been reached. readPackage
        /// passes -1, so the id is read in that case.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            braceletId = _buf.getLong();
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putLong(braceletId);
        }

        /// <summary>
        /// Returns 10 bytes: main order 201, sub order 54, then the 8-byte id.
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
        /// Writes at the caller's current position and expects 10 bytes of room. A null buffer
        /// makes the call return without writing.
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
        /// Returns the 8-byte id alone, which is the layout readPackage reads.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// The array must hold the body without the two order bytes, since nothing here skips them.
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
            _sb.Append("braceletId").Append(":").Append(braceletId.ToString()).Append(", ");
            _sb.Append("}");

            return _sb.ToString();
        }
    }


}
