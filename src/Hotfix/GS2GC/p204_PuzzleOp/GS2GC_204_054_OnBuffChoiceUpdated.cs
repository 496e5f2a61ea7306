/*
 * Carries one nested buff record under the order bytes 204 and 54. On the wire the record is a
 * 4-byte length followed by its body. The reader uses that length in two ways: to bound the nested
 * read, and to move the cursor to the record's end afterwards. The buff instance is filled in
 * place on read, and its size is asked for on write, so it must stay non-null.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当buff选择列表变化时
    /// </summary>
    public class GS2GC_204_054_OnBuffChoiceUpdated : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix.HotfixCommon.Puzzle_Buff buff;
        public GS2GC_204_054_OnBuffChoiceUpdated()
        {
            // This creates the buff up front so that ReadUnzipBuf has an object to fill.
            this.buff = new Hotfix.HotfixCommon.Puzzle_Buff();
        }

        public GS2GC_204_054_OnBuffChoiceUpdated(Hotfix.HotfixCommon.Puzzle_Buff _buff)
        {
            this.buff = _buff;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            return 054;
        }
        
        public Hotfix.HotfixCommon.Puzzle_Buff getBuff()
        {
            return buff;
        }
        public void setBuff(Hotfix.HotfixCommon.Puzzle_Buff _buff)
        {
            buff = _buff;
        }
        
        /// <summary>
        /// The size is 4 plus the buff's current size, so it changes whenever the buff changes; a
        /// 16-byte buff gives 20 here.
        /// </summary>
        public int GetBufSize()
        {
            int _retBuffSize = 0;
            
            _retBuffSize += 4 + buff.GetBufSize();  // buff
            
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
        	// If a positive bound has already been reached, the buff keeps its current contents.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
			// This reads the nested body's length, and __structPos records the position just after
			// the prefix.
			int __structSize = _buf.getInt();
			int __structPos = _buf.getCurPos();
            // The child receives start plus length as its own _finalPos, so it can stop at the end
            // of the record.
            buff.ReadUnzipBuf(_buf, __structPos + __structSize);
            // Repositioning here keeps the outer cursor right even when the child reads fewer
            // bytes than the prefix states.
            _buf.setPosition(__structPos + __structSize);
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The prefix must be written before the body, because ReadUnzipBuf reads it first.
            _buf.putInt(buff.GetBufSize());
        	buff.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            // Allocation covers the two order bytes, the 4-byte prefix and the buff body.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 054);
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
            _recBuf.put((byte) 054);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            // This writes only the framed buff, without the order bytes.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
            // The array must start with the length prefix, since it is read with no outer end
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
            // This prints the buff through its own ToString.
            _sb.Append("buff").Append(":").Append(buff.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
