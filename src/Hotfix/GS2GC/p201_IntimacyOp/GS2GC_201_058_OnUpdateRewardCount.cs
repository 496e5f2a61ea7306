/*
 * Carries one 8-byte count, identified by order bytes 201 and 58, to or from an ALProtocolBuf.
 */
using System.Text;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    public class GS2GC_201_058_OnUpdateRewardCount : ALBasicProtocolPack._IALProtocolStructure
    {
        /// <summary>
        /// Stays at its default of 0 when ReadUnzipBuf returns before reading.
        /// </summary>
        private long rewardCount;

        public GS2GC_201_058_OnUpdateRewardCount()
        {
            rewardCount = 0;
        }

        public GS2GC_201_058_OnUpdateRewardCount(long _rewardCount)
        {
            rewardCount = _rewardCount;
        }

        public byte getMainOrder()
        {
            return 201;
        }

        public byte getSubOrder()
        {
            return 58;
        }

        public long getRewardCount()
        {
            return rewardCount;
        }

        public void setRewardCount(long _rewardCount)
        {
            rewardCount = _rewardCount;
        }

        /// <summary>
        /// 8 bytes for the single long; GetFullPackBufSize adds the two order bytes to make 10.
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
        /// With a positive _finalPos that the cursor has already reached, nothing is read. The -1
        /// from readPackage means the long is always read.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            rewardCount = _buf.getLong();
        }

        /// <summary>
        /// This is the only field, so the write and read layouts stay in step as long as both sides
        /// use a long.
        /// </summary>
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putLong(rewardCount);
        }

        /// <summary>
        /// The 10-byte allocation holds exactly the two order bytes (201, 58) and the long.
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
        /// The caller's buffer gets no room check. A null buffer makes the call return silently.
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
        /// Leaves out the order bytes; this is the form readPackage accepts.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// The array must begin with the long itself, because no order bytes are skipped.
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
            _sb.Append("rewardCount").Append(":").Append(rewardCount.ToString()).Append(", ");
            _sb.Append("}");

            return _sb.ToString();
        }
    }


}
