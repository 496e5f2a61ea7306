/*
 * Carries an error code and one nested item record, identified by order bytes 200 and 3, and
 * converts them to and from an ALProtocolBuf. The record is framed by a 4-byte length. Writing and
 * reading use the same field order, and GetBufSize gives the allocation size for the make methods.
 */
using System.Text;
using Common;
using Hotfix.HotfixEnum;

namespace Hotfix.GS2GC.p200_MountainOp
{
    public class GS2GC_200_003_RetCombineTotem : ALBasicProtocolPack._IALProtocolStructure
    {
        private int errCode;
        private Common_ItemInfo resultItem;

        public GS2GC_200_003_RetCombineTotem()
        {
            errCode = 0;
            resultItem = new Common_ItemInfo();
        }

        public GS2GC_200_003_RetCombineTotem(int _errCode, Common_ItemInfo _resultItem)
        {
            errCode = _errCode;
            resultItem = _resultItem;
        }

        public byte getMainOrder()
        {
            return 200;
        }

        public byte getSubOrder()
        {
            return 3;
        }

        public int getErrCode()
        {
            return errCode;
        }

        public void setErrCode(int _errCode)
        {
            errCode = _errCode;
        }

        public Common_ItemInfo getResultItem()
        {
            return resultItem;
        }

        public void setResultItem(Common_ItemInfo _resultItem)
        {
            resultItem = _resultItem;
        }

        /// <summary>
        /// 28 is 4 for errCode and 4 for the length prefix, which leaves 20 for the resultItem
        /// body. It matches what PutUnzipBuf writes only while resultItem.GetBufSize() is 20.
        /// GetFullPackBufSize adds 2 for the order bytes, giving 30.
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
        /// With a positive _finalPos the read stops once the cursor reaches it. readPackage passes
        /// -1, so both fields are read.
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

            int _resultItem_length = _buf.getInt();
            int _resultItem_pos = _buf.getCurPos();
            // resultItem is filled in place, so it must not be null. The read is bounded by pos +
            // length, and the cursor is then set to that end, which skips any bytes the item left
            // unread.
            resultItem.ReadUnzipBuf(_buf, _resultItem_pos + _resultItem_length);
            _buf.setPosition(_resultItem_pos + _resultItem_length);
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putInt(errCode);
            // The length prefix is the item's own GetBufSize, the same bound the reader later
            // passes back to it.
            _buf.putInt(resultItem.GetBufSize());
            resultItem.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)getMainOrder());
            _buf.put((byte)getSubOrder());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Writes into the caller's buffer at its current position without a room check. A null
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
        /// Writes the body without the two order bytes; readPackage expects this form, not the one
        /// from makeFullPackage.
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
            _sb.Append("resultItem").Append(":").Append(resultItem.ToString()).Append(", ");
            _sb.Append("}");

            return _sb.ToString();
        }
    }


}
