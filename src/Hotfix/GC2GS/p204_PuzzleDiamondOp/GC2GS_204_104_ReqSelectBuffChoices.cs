/*
 * Encodes and decodes the request with main order 204 and sub order 104, which carries a buff type
 * and a list of 64-bit pool item ids. The type is written as a 4-byte int cast from
 * EPuzzleBuffType, followed by a 16-bit count and then that many longs. ReadUnzipBuf reads them
 * back in the same order, and GetBufSize counts the same bytes, so all three methods must change
 * together.
 */
using System;
using System.Collections.Generic;
using Hotfix.HotfixEnum;

namespace Hotfix.GC2GS.p204_PuzzleDiamondOp
{
    // 请求选中buff池
    // GC2GS_204_104_ReqSelectBuffChoices
    public class GC2GS_204_104_ReqSelectBuffChoices : ALBasicProtocolPack._IALProtocolStructure
    {
        // buff类型
        private EPuzzleBuffType buffType;

        // buff池
        private List<long> poolItemIds;

        /// <summary>
        /// Starts with NONE and an empty list, so GetBufSize and PutUnzipBuf can read Count without
        /// hitting a null list.
        /// </summary>
        public GC2GS_204_104_ReqSelectBuffChoices()
        {
            this.buffType = EPuzzleBuffType.NONE;
            this.poolItemIds = new List<long>();
        }

        /// <summary>
        /// Keeps the caller's list reference rather than copying it, so later changes to that list
        /// appear in the encoded package. A null list makes GetBufSize and PutUnzipBuf throw.
        /// </summary>
        public GC2GS_204_104_ReqSelectBuffChoices(EPuzzleBuffType _buffType, List<long> _poolItemIds)
        {
            this.buffType = _buffType;
            this.poolItemIds = _poolItemIds;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 104;
        }

        public EPuzzleBuffType getBuffType()
        {
            return this.buffType;
        }

        public void setBuffType(EPuzzleBuffType _buffType)
        {
            this.buffType = _buffType;
        }

        /// <summary>
        /// Returns the live list, not a copy, so edits made through it change what is encoded.
        /// </summary>
        public List<long> getPoolItemIds()
        {
            return this.poolItemIds;
        }

        public void addPoolItemIds(long _poolItemIds)
        {
            this.poolItemIds.Add(_poolItemIds);
        }

        /// <summary>
        /// The body is 4 bytes for the type, 2 for the count and 8 per id. For three ids that is 4
        /// + 2 + 24 = 30, or 32 with the order bytes; an empty list gives 6.
        /// </summary>
        public int GetBufSize()
        {
            return
                +4
                + (2 + this.poolItemIds.Count * 8);
        }

        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }

        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            this.buffType = (EPuzzleBuffType) _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            // The count is a signed 16-bit value, and a negative count makes the loop run zero
            // times. Ids that are read are appended to the existing list, so any entries already
            // present stay in front of them.
            short poolItemIds_size = _buf.getShort();
            for (int i = 0; i < poolItemIds_size; i++)
            {
                long _poolItemIds = 0L;
                _poolItemIds = _buf.getLong();
                this.poolItemIds.Add(_poolItemIds);
            }
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putInt((int) this.buffType);
            // The count is cast to Int16, so a list with more than 32767 entries wraps to a count
            // that differs from the number of ids written after it.
            _buf.putShort((Int16) this.poolItemIds.Count);
            for (int i = 0; i < this.poolItemIds.Count; i++)
            {
                _buf.putLong(this.poolItemIds[i]);
            }
        }

        public byte[] makeFullPackage()
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf =
                ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
            l_buf.put(getMainOrder());
            l_buf.put(getSubOrder());
            PutUnzipBuf(l_buf);
            return l_buf.getBuf();
        }

        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) return;
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(l_buf);
            return l_buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf = new ALBasicProtocolPack.ALProtocolBuf(_buf);

            ReadUnzipBuf(l_buf, -1);
        }

        public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("buffType").Append(":").Append(this.buffType.ToString()).Append(", ");
            sb.Append("poolItemIds").Append(":").Append(this.poolItemIds.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
