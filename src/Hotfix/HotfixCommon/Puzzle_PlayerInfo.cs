/*
 * Wraps a Puzzle_PlayerBaseInfo together with an activity id for protocol transfer. The nested
 * base info is written behind a 4-byte length prefix taken from its GetBufSize. Reading uses that
 * prefix both to bound the nested read and to jump past it, so the outer read stays aligned even
 * if the nested reader stops early. GetBufSize, PutUnzipBuf and ReadUnzipBuf must keep the same
 * field order: base info first, then activityId.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.HotfixCommon
{
    public class Puzzle_PlayerInfo : ALBasicProtocolPack._IALProtocolStructure
    {
        private Puzzle_PlayerBaseInfo baseInfo;
        private long activityId;

        public Puzzle_PlayerInfo()
        {
            // Creates a fresh base info instead of leaving null, because sizing, writing and
            // reading all dereference baseInfo; ReadUnzipBuf also fills this object in place.
            this.baseInfo = new Puzzle_PlayerBaseInfo();
            this.activityId = 0;
        }

        /// <summary>
        /// Keeps the caller's reference, so later changes to that object show up here, and reading
        /// this structure overwrites it.
        /// </summary>
        public Puzzle_PlayerInfo(Puzzle_PlayerBaseInfo _baseInfo, long _activityId)
        {
            this.baseInfo = _baseInfo;
            this.activityId = _activityId;
        }

        public byte getMainOrder()
        {
            return 0;
        }
        public byte getSubOrder()
        {
            return 0;
        }

        public Puzzle_PlayerBaseInfo getBaseInfo()
        {
            return this.baseInfo;
        }
        public void setBaseInfo(Puzzle_PlayerBaseInfo _baseInfo)
        {
            this.baseInfo = _baseInfo;
        }






        public long getActivityId()
        {
            return this.activityId;
        }
        public void setActivityId(long _activityId)
        {
            this.activityId = _activityId;
        }






        /// <summary>
        /// 8 for activityId, plus 4 for the length prefix, plus the nested size; a 60-byte base
        /// info gives 8 + 4 + 60 = 72.
        /// </summary>
        public int GetBufSize()
        {
            return 8 + (4 + baseInfo.GetBufSize()); ;
        }

        public int GetFullPackBufSize()
        {
            return 10 + (4 + baseInfo.GetBufSize()); ;
        }

        /// <summary>
        /// Reads into the existing baseInfo instance rather than creating a new one. After the
        /// nested read, setPosition moves to begin + size, so any bytes the nested reader left
        /// unread are skipped and activityId is read from the right offset.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            int baseInfoSize = _buf.getInt(); int baseInfoReadBegin = _buf.getCurPos(); baseInfo.ReadUnzipBuf(_buf, baseInfoReadBegin + baseInfoSize); _buf.setPosition(baseInfoReadBegin + baseInfoSize);

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            activityId = _buf.getLong();
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The prefix comes from GetBufSize, not from measuring the write, so the base info's
            // size method must agree with its PutUnzipBuf or the reader's setPosition lands in the
            // wrong place.
            _buf.putInt(baseInfo.GetBufSize()); baseInfo.PutUnzipBuf(_buf);
            _buf.putLong(activityId);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(getMainOrder());
            buf.put(getSubOrder());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(buf, -1);
        }
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }


        public override String ToString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("{");
            stb.Append("baseInfo").Append(":").Append(baseInfo.ToString()).Append(", ");
            stb.Append("activityId").Append(":").Append(activityId.ToString()).Append(", ");
            stb.Append("}");
            return stb.ToString();
        }
    }
}
