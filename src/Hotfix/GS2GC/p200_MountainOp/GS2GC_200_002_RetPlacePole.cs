/*
 * Carries the reply identified by order bytes 200 and 2 and converts it to and from an
 * ALProtocolBuf: an error code, a grade enum, a float offset, a finished flag, one nested record
 * and two counters. PutUnzipBuf and ReadUnzipBuf walk the fields in the same order. The nested
 * record is framed by a 4-byte length, so the reader can skip whatever it does not consume.
 * GetBufSize is a constant that the make methods rely on when they allocate.
 */
using System.Text;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;

namespace Hotfix.GS2GC.p200_MountainOp
{
    public class GS2GC_200_002_RetPlacePole : ALBasicProtocolPack._IALProtocolStructure
    {
        private int errCode;
        private EMountAlignGrade grade;
        private float offset;
        private bool isFinished;
        /// <summary>
        /// The default constructor creates an instance so ReadUnzipBuf has an object to fill. One
        /// passed as null to the other constructor makes reading, writing and ToString throw.
        /// </summary>
        private Mount_FinishData finishData;
        private int curSectionNum;
        private int addScore;

        public GS2GC_200_002_RetPlacePole()
        {
            errCode = 0;
            grade = EMountAlignGrade.NONE;
            offset = 0;
            isFinished = false;
            finishData = new Mount_FinishData();
            curSectionNum = 0;
            addScore = 0;
        }

        public GS2GC_200_002_RetPlacePole(int _errCode, EMountAlignGrade _grade, float _offset, bool _isFinished, Mount_FinishData _finishData, int _curSectionNum, int _addScore)
        {
            errCode = _errCode;
            grade = _grade;
            offset = _offset;
            isFinished = _isFinished;
            finishData = _finishData;
            curSectionNum = _curSectionNum;
            addScore = _addScore;
        }

        public byte getMainOrder()
        {
            return 200;
        }

        public byte getSubOrder()
        {
            return 2;
        }

        public int getErrCode()
        {
            return errCode;
        }

        public void setErrCode(int _errCode)
        {
            errCode = _errCode;
        }

        public EMountAlignGrade getGrade()
        {
            return grade;
        }

        public void setGrade(EMountAlignGrade _grade)
        {
            grade = _grade;
        }

        public float getOffset()
        {
            return offset;
        }

        public void setOffset(float _offset)
        {
            offset = _offset;
        }

        public bool getIsFinished()
        {
            return isFinished;
        }

        public void setIsFinished(bool _isFinished)
        {
            isFinished = _isFinished;
        }

        public Mount_FinishData getFinishData()
        {
            return finishData;
        }

        public void setFinishData(Mount_FinishData _finishData)
        {
            finishData = _finishData;
        }

        public int getCurSectionNum()
        {
            return curSectionNum;
        }

        public void setCurSectionNum(int _curSectionNum)
        {
            curSectionNum = _curSectionNum;
        }

        public int getAddScore()
        {
            return addScore;
        }

        public void setAddScore(int _addScore)
        {
            addScore = _addScore;
        }

        /// <summary>
        /// 37 is 25 bytes for this class plus 12 for the finishData body. The 25 bytes are 4 + 4 +
        /// 4 + 1 for errCode, grade, offset and the flag, 4 for the length prefix, and 4 + 4 for
        /// the two counters. The total matches the written size only while finishData.GetBufSize()
        /// is 12.
        /// </summary>
        public int GetBufSize()
        {
            return 37;
        }

        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }

        /// <summary>
        /// With a positive _finalPos, the read stops at the first field whose check finds the bound
        /// already reached, leaving that field and all later ones at their current values. The -1
        /// passed by readPackage reads every field.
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

            // Casting the int back to the enum does not check it, so an unknown number arrives as
            // an undefined EMountAlignGrade value rather than as an error.
            grade = (EMountAlignGrade)_buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            offset = _buf.getFloat();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            // Any nonzero byte reads as true, while PutUnzipBuf writes only 1 or 0.
            isFinished = _buf.get() == 0 ? false : true;

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            // The nested read is bounded by pos + length, and setPosition then jumps to that end.
            // This keeps curSectionNum read from the right place even if finishData consumed fewer
            // bytes.
            int _finishData_length = _buf.getInt();
            int _finishData_pos = _buf.getCurPos();
            finishData.ReadUnzipBuf(_buf, _finishData_pos + _finishData_length);
            _buf.setPosition(_finishData_pos + _finishData_length);

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            curSectionNum = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            addScore = _buf.getInt();
        }

        /// <summary>
        /// Field order here must match ReadUnzipBuf. The grade goes out as its int value and the
        /// flag as a single byte.
        /// </summary>
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putInt(errCode);
            _buf.putInt((int)grade);
            _buf.putFloat(offset);
            _buf.put( isFinished == true ? (byte)1 : (byte)0);
            // The prefix comes from finishData.GetBufSize(), which becomes the bound the reader
            // passes back to finishData.
            _buf.putInt(finishData.GetBufSize());
            finishData.PutUnzipBuf(_buf);
            _buf.putInt(curSectionNum);
            _buf.putInt(addScore);
        }

        public byte[] makeFullPackage()
        {
            // Two header bytes, main order 200 and then sub order 2, precede the body, so the
            // array is GetBufSize() + 2 = 39 bytes long.
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)getMainOrder());
            _buf.put((byte)getSubOrder());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Writes at the caller's current position with no room check. A null buffer makes the call
        /// do nothing.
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
        /// Writes the body alone, without the order bytes; this is the layout readPackage reads
        /// from.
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
            _sb.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
            _sb.Append("grade").Append(":").Append(grade.ToString()).Append(", ");
            _sb.Append("offset").Append(":").Append(offset.ToString()).Append(", ");
            _sb.Append("isFinished").Append(":").Append(isFinished.ToString()).Append(", ");
            _sb.Append("finishData").Append(":").Append(finishData.ToString()).Append(", ");
            _sb.Append("curSectionNum").Append(":").Append(curSectionNum.ToString()).Append(", ");
            _sb.Append("addScore").Append(":").Append(addScore.ToString()).Append(", ");
            _sb.Append("}");

            return _sb.ToString();
        }
    }


}
