/*
 * Carries one nested buff record, which is framed on the wire by a 4-byte length prefix.
 * makeFullPackage adds the order bytes 204 and 53 before the framed record, and makePackage writes
 * the framed record alone. On reading, the prefix limits the nested read, and afterwards the
 * cursor is set to the record's end. Sizes are computed from the nested object each time, so buff
 * must not be null when any of these methods run.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当获得一个临时 buff
    /// </summary>
    public class GS2GC_204_053_OnGainBuff : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix.HotfixCommon.Puzzle_Buff buff;
        public GS2GC_204_053_OnGainBuff()
        {
            // This creates the instance that ReadUnzipBuf later fills in place.
            this.buff = new Hotfix.HotfixCommon.Puzzle_Buff();
        }

        public GS2GC_204_053_OnGainBuff(Hotfix.HotfixCommon.Puzzle_Buff _buff)
        {
            this.buff = _buff;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            return 053;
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
        /// The size follows the buff: for example, a 20-byte buff gives 24 here and 26 for a full
        /// package.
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
        	// A positive _finalPos that has already been reached skips the whole nested record.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
			// The length prefix is read first, and __structPos then marks where the nested body
			// begins.
			int __structSize = _buf.getInt();
			int __structPos = _buf.getCurPos();
            // The nested read may not go past start plus length, so it cannot consume bytes that
            // belong after the record.
            buff.ReadUnzipBuf(_buf, __structPos + __structSize);
            // The cursor is then set to the record's end, even if the child stopped early.
            _buf.setPosition(__structPos + __structSize);
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The prefix and the body both come from the same buff, so the length written equals
            // the bytes that follow.
            _buf.putInt(buff.GetBufSize());
        	buff.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            // This allocates 4 + buff size + 2 and writes the order bytes first.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 053);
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
            _recBuf.put((byte) 053);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            // This writes the length prefix and body with no order bytes.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
            // The outer read has no end bound, while the nested read stays bounded by its prefix.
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
            // The inner text comes from the buff's own ToString.
            _sb.Append("buff").Append(":").Append(buff.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
