/*
 * Carries an instance id, two millisecond cooldown values and a list of assisting players' base
 * info for protocol transfer. The list is encoded as a 2-byte count, followed by each player as a
 * 4-byte length prefix plus its body. Reading uses each prefix to bound that entry's read and then
 * to skip to its end. GetBufSize walks the list to add up each entry's size, so it must see the
 * same list contents that PutUnzipBuf later writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.HotfixCommon
{
    public class Puzzle_TreasureBox : ALBasicProtocolPack._IALProtocolStructure
    {
        private long instanceId;
        private long cdMs;
        private List<Puzzle_PlayerBaseInfo> assistPlayerList;
        private long inviteTimeCdMs;

        public Puzzle_TreasureBox()
        {
            this.instanceId = 0;
            this.cdMs = 0;
            // Starts with an empty list so the size, write and read paths can use it without a
            // null check.
            this.assistPlayerList = new List<Puzzle_PlayerBaseInfo>();
            this.inviteTimeCdMs = 0;
        }

        /// <summary>
        /// Keeps the caller's list object itself, so additions made through either reference change
        /// what gets serialized.
        /// </summary>
        public Puzzle_TreasureBox(long _instanceId, long _cdMs, List<Puzzle_PlayerBaseInfo> _assistPlayerList, long _inviteTimeCdMs)
        {
            this.instanceId = _instanceId;
            this.cdMs = _cdMs;
            this.assistPlayerList = _assistPlayerList;
            this.inviteTimeCdMs = _inviteTimeCdMs;
        }

        public byte getMainOrder()
        {
            return 0;
        }
        public byte getSubOrder()
        {
            return 0;
        }

        public long getInstanceId()
        {
            return this.instanceId;
        }
        public void setInstanceId(long _instanceId)
        {
            this.instanceId = _instanceId;
        }






        public long getCdMs()
        {
            return this.cdMs;
        }
        public void setCdMs(long _cdMs)
        {
            this.cdMs = _cdMs;
        }






        /// <summary>
        /// Returns the live list; changes made through it change what gets sized and written.
        /// </summary>
        public List<Puzzle_PlayerBaseInfo> getAssistPlayerList()
        {
            return this.assistPlayerList;
        }
        /// <summary>
        /// Appends one entry; there is no list setter, so the list is either built up item by item
        /// or passed to the constructor.
        /// </summary>
        public void addAssistPlayerList(Puzzle_PlayerBaseInfo _assistPlayerList)
        {
            this.assistPlayerList.Add(_assistPlayerList);
        }






        public long getInviteTimeCdMs()
        {
            return this.inviteTimeCdMs;
        }
        public void setInviteTimeCdMs(long _inviteTimeCdMs)
        {
            this.inviteTimeCdMs = _inviteTimeCdMs;
        }







        /// <summary>
        /// 24 covers the three longs (instanceId, cdMs, inviteTimeCdMs) and 2 covers the list
        /// count. Each entry then adds its 4-byte prefix plus its own size; two players of 60 bytes
        /// each give 24 + 2 + 64 + 64 = 154.
        /// </summary>
        public int GetBufSize()
        {
            int totalSize = 24;

            totalSize += 2;
            for (int i = 0; i < assistPlayerList.Count; i++) { totalSize += 4 + assistPlayerList[i].GetBufSize(); }

            return totalSize;
        }

        public int GetFullPackBufSize()
        {
            int totalSize = 26;

            totalSize += 2;
            for (int i = 0; i < assistPlayerList.Count; i++) { totalSize += 4 + assistPlayerList[i].GetBufSize(); }

            return totalSize;
        }

        /// <summary>
        /// Entries are appended to the existing list, which is not cleared first, so reading into
        /// an instance that already holds players keeps the old ones in front. _finalPos is checked
        /// before the count but not between entries; each entry's own prefix limits its read, and
        /// setPosition then skips to that entry's end.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            instanceId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            cdMs = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            // A count of zero or a negative value makes the loop below run no times.
            short assistPlayerListSize = _buf.getShort();
            for (int i = 0; i < assistPlayerListSize; i++)
            { Puzzle_PlayerBaseInfo v = new Puzzle_PlayerBaseInfo(); int _size = _buf.getInt(); int _begin = _buf.getCurPos(); v.ReadUnzipBuf(_buf, _begin + _size); _buf.setPosition(_begin + _size); assistPlayerList.Add(v); }

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            inviteTimeCdMs = _buf.getLong();
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(instanceId);
            _buf.putLong(cdMs);
            // The count is written as Int16, so the list length must fit in a short for the prefix
            // to agree with the number of entries that follow.
            _buf.putShort((Int16)assistPlayerList.Count); for (int i = 0; i < assistPlayerList.Count; i++) { _buf.putInt(assistPlayerList[i].GetBufSize()); assistPlayerList[i].PutUnzipBuf(_buf); }
            _buf.putLong(inviteTimeCdMs);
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


        /// <summary>
        /// Appends the list through List&lt;T&gt;.ToString, which yields the type name rather than
        /// the players.
        /// </summary>
        public override String ToString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("{");
            stb.Append("instanceId").Append(":").Append(instanceId.ToString()).Append(", ");
            stb.Append("cdMs").Append(":").Append(cdMs.ToString()).Append(", ");
            stb.Append("assistPlayerList").Append(":").Append(assistPlayerList.ToString()).Append(", ");
            stb.Append("inviteTimeCdMs").Append(":").Append(inviteTimeCdMs.ToString()).Append(", ");
            stb.Append("}");
            return stb.ToString();
        }
    }
}
