/*
 * Encodes and decodes the request with main order 204 and sub order 112, which carries a list of
 * 32-bit selected indices. The wire layout is a 16-bit count followed by one 4-byte int per index,
 * and ReadUnzipBuf reads them back in that order. The layout is identical to that of sub order 12,
 * so the two requests are told apart only by the sub order byte.
 */
using System;
using System.Collections.Generic;

namespace Hotfix.GC2GS.p204_PuzzleDiamondOp
{
    // 领取探索完成奖励
    // GC2GS_204_112_ReqTakeMapCleanReward
    public class GC2GS_204_112_ReqTakeMapCleanReward : ALBasicProtocolPack._IALProtocolStructure
    {
        // 选中宝箱
        private List<int> selectedIdx;
        
        /// <summary>
        /// Starts with an empty list, so Count is safe to read when sizing and writing.
        /// </summary>
        public GC2GS_204_112_ReqTakeMapCleanReward()
        {
            this.selectedIdx = new List<int>(); 
        }

        /// <summary>
        /// Stores the caller's list itself rather than a copy. A null list makes sizing and writing
        /// throw.
        /// </summary>
        public GC2GS_204_112_ReqTakeMapCleanReward(List<int> _selectedIdx)
        {
            this.selectedIdx = _selectedIdx; 
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 112;
        }

        public List<int> getSelectedIdx()
        {
            return this.selectedIdx;
        }

        public void addSelectedIdx(int _selectedIdx)
        {
            this.selectedIdx.Add(_selectedIdx);
        }

        /// <summary>
        /// 2 bytes for the count plus 4 per index. For indices {0, 2} that is 2 + 8 = 10; an empty
        /// list gives 2.
        /// </summary>
        public int GetBufSize()
        {
            return
                +(2 + this.selectedIdx.Count * 4);
        }

        /// <summary>
        /// Repeats the body formula instead of calling GetBufSize, so both must be edited together.
        /// For two indices this gives 12.
        /// </summary>
        public int GetFullPackBufSize()
        {
            return 2 + (2 + this.selectedIdx.Count * 4);
        }

        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            // A negative count means no entries are read. Read indices are appended after any
            // entries the list already holds.
            short selectedIdx_size = _buf.getShort();
            for (int i = 0; i < selectedIdx_size; i++)
            {
                int _selectedIdx = 0;
                _selectedIdx = _buf.getInt();
                this.selectedIdx.Add(_selectedIdx);
            }
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            // Lists longer than 32767 entries wrap when cast to Int16, so the written count would
            // not match the ints that follow.
            _buf.putShort((Int16) this.selectedIdx.Count);
            for (int i = 0; i < this.selectedIdx.Count; i++)
            {
                _buf.putInt(this.selectedIdx[i]);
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
            sb.Append("selectedIdx").Append(":").Append(this.selectedIdx.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
