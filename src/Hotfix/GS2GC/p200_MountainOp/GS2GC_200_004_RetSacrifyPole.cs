/*
 * Carries four numbers, identified by order bytes 200 and 4, and converts them to and from an
 * ALProtocolBuf in a fixed order: an error code, an id and two long gains. The layout has no
 * variable parts, so GetBufSize is a constant and the make methods allocate exactly that much.
 */
using System.Text;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;

namespace Hotfix.GS2GC.p200_MountainOp
{
    public class GS2GC_200_004_RetSacrifyPole : ALBasicProtocolPack._IALProtocolStructure
    {
        private int errCode;
        private int poleId;
        /// <summary>
        /// Both gains take 8 bytes on the wire as longs, while errCode and poleId take 4 bytes each
        /// as ints.
        /// </summary>
        private long gainScore;
        private long gainFaith;

        public GS2GC_200_004_RetSacrifyPole()
        {
            errCode = 0;
            poleId = 0;
            gainScore = 0;
            gainFaith = 0;
        }

        public GS2GC_200_004_RetSacrifyPole(int _errCode, int _poleId, long _gainScore, long _gainFaith)
        {
            errCode = _errCode;
            poleId = _poleId;
            gainScore = _gainScore;
            gainFaith = _gainFaith;
        }

        public byte getMainOrder()
        {
            return 200;
        }

        public byte getSubOrder()
        {
            return 4;
        }

        public int getErrCode()
        {
            return errCode;
        }

        public void setErrCode(int _errCode)
        {
            errCode = _errCode;
        }

        public int getPoleId()
        {
            return poleId;
        }

        public void setPoleId(int _poleId)
        {
            poleId = _poleId;
        }

        public long getGainScore()
        {
            return gainScore;
        }

        public void setGainScore(long _gainScore)
        {
            gainScore = _gainScore;
        }

        public long getGainFaith()
        {
            return gainFaith;
        }

        public void setGainFaith(long _gainFaith)
        {
            gainFaith = _gainFaith;
        }

        /// <summary>
        /// 4 + 4 + 8 + 8 = 24 bytes for errCode, poleId, gainScore and gainFaith. Any field added
        /// to PutUnzipBuf must be counted here too, or the allocated buffer is too small.
        /// </summary>
        public int GetBufSize()
        {
            return 24;
        }

        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }

        /// <summary>
        /// A positive _finalPos ends the read at the first check that finds the cursor at or past
        /// it. For example, a bound 8 bytes past the starting cursor reads errCode and poleId, then
        /// stops with both gains unchanged. readPackage passes -1 and reads all four fields.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            errCode = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            poleId = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            gainScore = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            gainFaith = _buf.getLong();
        }

        /// <summary>
        /// The write order must match ReadUnzipBuf field for field, since neither side tags its
        /// fields.
        /// </summary>
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putInt(errCode);
            _buf.putInt(poleId);
            _buf.putLong(gainScore);
            _buf.putLong(gainFaith);
        }

        /// <summary>
        /// The result is 26 bytes: main order 200, sub order 4, then the 24-byte body.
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
        /// Writes at the caller's position and relies on the caller to leave 26 bytes free. A null
        /// buffer makes it return without writing.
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
        /// Writes the body only; readPackage reads this layout, not the one from makeFullPackage.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// The array must start with errCode, because nothing here skips the order bytes.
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

        /// <summary>
        /// Prints every field as name:value, each followed by ", ", inside braces.
        /// </summary>
        public override string ToString()
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append("{");
            _sb.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
            _sb.Append("poleId").Append(":").Append(poleId.ToString()).Append(", ");
            _sb.Append("gainScore").Append(":").Append(gainScore.ToString()).Append(", ");
            _sb.Append("gainFaith").Append(":").Append(gainFaith.ToString()).Append(", ");
            _sb.Append("}");

            return _sb.ToString();
        }
    }


}
