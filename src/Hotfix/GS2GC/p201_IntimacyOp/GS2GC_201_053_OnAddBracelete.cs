/*
 * Carries a single nested bracelet record, identified by order bytes 201 and 53, and converts it
 * to and from an ALProtocolBuf behind a 4-byte length prefix. GetBufSize is the constant the make
 * methods use when they allocate.
 */
using System.Text;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    public class GS2GC_201_053_OnAddBracelete : ALBasicProtocolPack._IALProtocolStructure
    {
        /// <summary>
        /// ReadUnzipBuf fills this object in place, so it must be non-null before reading; the
        /// default constructor creates one.
        /// </summary>
        private Intimacy_BraceletInfo braceletInfo;

        public GS2GC_201_053_OnAddBracelete()
        {
            braceletInfo = new Intimacy_BraceletInfo();
        }

        public GS2GC_201_053_OnAddBracelete(Intimacy_BraceletInfo _braceletInfo)
        {
            braceletInfo = _braceletInfo;
        }

        public byte getMainOrder()
        {
            return 201;
        }

        public byte getSubOrder()
        {
            return 53;
        }

        public Intimacy_BraceletInfo getBraceletInfo()
        {
            return braceletInfo;
        }

        public void setBraceletInfo(Intimacy_BraceletInfo _braceletInfo)
        {
            braceletInfo = _braceletInfo;
        }

        /// <summary>
        /// 4 bytes of length prefix plus 24 for the record body. It matches the written size only
        /// while braceletInfo.GetBufSize() is 24.
        /// </summary>
        public int GetBufSize()
        {
            return 28;
        }

        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }

        /// <summary>
        /// The read is skipped entirely only when a positive _finalPos has already been reached.
        /// readPackage passes -1, so the record is read in that case.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            int braceletInfoLength = _buf.getInt();
            int braceletInfoPos = _buf.getCurPos();
            // The record reads within pos + length, and the cursor is then set to that end. Any
            // bytes the record does not consume are skipped over.
            braceletInfo.ReadUnzipBuf(_buf, braceletInfoPos + braceletInfoLength);
            _buf.setPosition(braceletInfoPos + braceletInfoLength);
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            // The prefix is the record's own GetBufSize, which the reader uses as the bound.
            _buf.putInt(braceletInfo.GetBufSize());
            braceletInfo.PutUnzipBuf(_buf);
        }

        /// <summary>
        /// The array is GetBufSize() + 2 = 30 bytes: 201, then 53, then the body.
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
        /// Writes at the caller's position without a room check. A null buffer is ignored.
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
        /// Writes the body alone; readPackage expects it in this form, without the order bytes.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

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
            _sb.Append("braceletInfo").Append(":").Append(braceletInfo.ToString()).Append(", ");
            _sb.Append("}");

            return _sb.ToString();
        }
    }


}
