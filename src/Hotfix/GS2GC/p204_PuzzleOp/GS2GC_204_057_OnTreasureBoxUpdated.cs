/*
 * Carries one nested treasure box record under the order bytes 204 and 57. The record is written
 * as a 4-byte length followed by the box's body. When reading, the length both bounds the nested
 * read and sets where the outer cursor resumes. makePackage and readPackage work on the body
 * without order bytes, and makeFullPackage adds them.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当宝箱变化
    /// </summary>
    public class GS2GC_204_057_OnTreasureBoxUpdated : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix.HotfixCommon.Puzzle_TreasureBox box;
        public GS2GC_204_057_OnTreasureBoxUpdated()
        {
            // This creates the box here because ReadUnzipBuf fills the existing object instead of
            // creating a new one.
            this.box = new Hotfix.HotfixCommon.Puzzle_TreasureBox();
        }

        public GS2GC_204_057_OnTreasureBoxUpdated(Hotfix.HotfixCommon.Puzzle_TreasureBox _box)
        {
            this.box = _box;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            return 057;
        }
        
        public Hotfix.HotfixCommon.Puzzle_TreasureBox getBox()
        {
            return box;
        }
        public void setBox(Hotfix.HotfixCommon.Puzzle_TreasureBox _box)
        {
            box = _box;
        }
        
        public int GetBufSize()
        {
            int _retBuffSize = 0;
            
            // The size is not fixed; for example, a 32-byte box gives 36 here and 38 for a full
            // package.
            _retBuffSize += 4 + box.GetBufSize();  // box
            
            return _retBuffSize;
        }
        public int GetFullPackBufSize()
        {
            return GetBufSize() + 2;
        }

        
        /// <param name="_buf">已经pop了协议类型的包。保证接下去的内存里都存放的是与本协议相关的数据信息</param>
        /// <param name="_finalPos">ALProtocolBuf 的最终位置。用来确认是否内存里的信息已经都取完了。 _finalPos > 0 才有效</param>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
        	// A positive _finalPos that has already been reached leaves the box unchanged.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
			// The prefix read here is the box body's length, and __structPos marks the body's
			// first byte.
			int __structSize = _buf.getInt();
			int __structPos = _buf.getCurPos();
            // The nested read stops at start plus length.
            box.ReadUnzipBuf(_buf, __structPos + __structSize);
            // Resetting the cursor to the body's end means a shorter read by the box cannot
            // misalign later bytes.
            _buf.setPosition(__structPos + __structSize);
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The prefix is written first because the reader expects it first.
            _buf.putInt(box.GetBufSize());
        	box.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            // This allocates enough for the order bytes, the prefix and the body.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 057);
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        

        /// <param name="_recBuf">已经预备了足够内存的 ALProtocolBuf 。</param>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
        	// A null buffer makes this method return without writing.
        	if (_recBuf == null)
        	{
        		return;
        	}
            _recBuf.put((byte) 204);
            _recBuf.put((byte) 057);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            // This writes the length prefix and the box body only.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
            // The array must start at the prefix, since there are no order bytes and no outer
            // bound.
            ALProtocolBuf _recPbuf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(_recPbuf, -1);
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(ALProtocolBuf _buf) 
        {
            this.ReadUnzipBuf(_buf, -1);
        }


        public override string ToString()
        {
            System.Text.StringBuilder _sb = new System.Text.StringBuilder();
            _sb.Append("{");
            // This shows the box through its own ToString.
            _sb.Append("box").Append(":").Append(box.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
