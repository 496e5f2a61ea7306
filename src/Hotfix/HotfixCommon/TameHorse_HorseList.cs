/*
 * Serializes a list of TameHorse_HorseInfo as a 2-byte count, followed by each entry as a 4-byte
 * length prefix and its 16-byte body. The list is the only field, so the size depends only on the
 * list's length. Reading appends decoded entries to whatever list the instance already holds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.HotfixCommon
{
    public class TameHorse_HorseList : ALBasicProtocolPack._IALProtocolStructure
    {
        private List<TameHorse_HorseInfo> horseList;

        public TameHorse_HorseList()
        {
            this.horseList = new List<TameHorse_HorseInfo>();
        }

        /// <summary>
        /// Keeps the caller's list reference; it must be non-null, because every size, write and
        /// read path touches it.
        /// </summary>
        public TameHorse_HorseList(List<TameHorse_HorseInfo> _horseList)
        {
            this.horseList = _horseList;
        }

        public byte getMainOrder()
        {
            return 0;
        }
        public byte getSubOrder()
        {
            return 0;
        }

        public List<TameHorse_HorseInfo> getHorseList()
        {
            return this.horseList;
        }
        public void addHorseList(TameHorse_HorseInfo _horseList)
        {
            this.horseList.Add(_horseList);
        }






        /// <summary>
        /// 2 for the count plus 20 per entry (a 4-byte prefix and a 16-byte body); three horses
        /// give 2 + 3 × 20 = 62.
        /// </summary>
        public int GetBufSize()
        {
            int totalSize = 0;

            totalSize += 2;
            for (int i = 0; i < horseList.Count; i++) { totalSize += 4 + horseList[i].GetBufSize(); }

            return totalSize;
        }

        /// <summary>
        /// Starts at 2 for the order bytes, so three horses give 64.
        /// </summary>
        public int GetFullPackBufSize()
        {
            int totalSize = 2;

            totalSize += 2;
            for (int i = 0; i < horseList.Count; i++) { totalSize += 4 + horseList[i].GetBufSize(); }

            return totalSize;
        }

        /// <summary>
        /// Only the count is guarded by _finalPos; after that the loop reads every counted entry.
        /// Each entry's read is bounded by its prefix and followed by setPosition to the entry's
        /// end, so a prefix larger than 16 skips the extra bytes. Decoded entries are appended
        /// without clearing the list.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            short horseListSize = _buf.getShort();
            for (int i = 0; i < horseListSize; i++)
            { TameHorse_HorseInfo v = new TameHorse_HorseInfo(); int _size = _buf.getInt(); int _begin = _buf.getCurPos(); v.ReadUnzipBuf(_buf, _begin + _size); _buf.setPosition(_begin + _size); horseList.Add(v); }
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The count is written as Int16, so the list must stay within a short's range for the
            // reader's loop to match the entries written.
            _buf.putShort((Int16)horseList.Count); for (int i = 0; i < horseList.Count; i++) { _buf.putInt(horseList[i].GetBufSize()); horseList[i].PutUnzipBuf(_buf); }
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
        /// List&lt;T&gt;.ToString gives the type name, so the entries themselves are not printed.
        /// </summary>
        public override String ToString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("{");
            stb.Append("horseList").Append(":").Append(horseList.ToString()).Append(", ");
            stb.Append("}");
            return stb.ToString();
        }
    }
}
