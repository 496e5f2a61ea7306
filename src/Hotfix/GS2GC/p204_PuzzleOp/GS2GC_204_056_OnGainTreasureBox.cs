/*
 * Carries one nested treasure box record under the order bytes 204 and 56. The record is written
 * with a 4-byte length prefix. On reading, that length limits the nested read and sets where the
 * cursor lands afterwards. The box object is reused and filled in place, and its size is computed
 * again on every write, so box must not be null.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当获得宝箱
    /// </summary>
    public class GS2GC_204_056_OnGainTreasureBox : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix.HotfixCommon.Puzzle_TreasureBox box;
        public GS2GC_204_056_OnGainTreasureBox()
        {
            // This creates the box up front so that ReadUnzipBuf can fill it in place.
            this.box = new Hotfix.HotfixCommon.Puzzle_TreasureBox();
        }

        public GS2GC_204_056_OnGainTreasureBox(Hotfix.HotfixCommon.Puzzle_TreasureBox _box)
        {
            this.box = _box;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            return 056;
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
            
            // The size is 4 plus the box's own size; for example, a 24-byte box gives 28 here and
            // 30 in a full package.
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
        	// If a positive bound has already been reached, the box is not touched.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
			// This reads the nested body's length, and __structPos is where that body starts.
			int __structSize = _buf.getInt();
			int __structPos = _buf.getCurPos();
            // The box reads no further than start plus length.
            box.ReadUnzipBuf(_buf, __structPos + __structSize);
            // The cursor moves to the record's end, so anything the box left unread is skipped.
            _buf.setPosition(__structPos + __structSize);
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The length comes from the same box that writes next, which keeps the prefix and the
            // body in step.
            _buf.putInt(box.GetBufSize());
        	box.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            // This allocates the full size and writes the order bytes before the framed box.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 056);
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
            _recBuf.put((byte) 056);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            // This writes the framed box without the order bytes.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
            // The outer read is unbounded, but the box read is still limited by its prefix.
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
            // The box's own ToString provides the inner text.
            _sb.Append("box").Append(":").Append(box.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
