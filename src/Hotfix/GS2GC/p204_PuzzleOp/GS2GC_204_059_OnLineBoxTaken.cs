/*
 * Carries a single long box id as an 8-byte body under the order bytes 204 and 59. makeFullPackage
 * prefixes the body with the order bytes, and makePackage does not. readPackage and ReadUnzipBuf
 * expect the body alone.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当领取过单关宝箱 
    /// </summary>
    public class GS2GC_204_059_OnLineBoxTaken : ALBasicProtocolPack._IALProtocolStructure
    {
        private long boxId;
        public GS2GC_204_059_OnLineBoxTaken()
        {
            // The id starts at 0 and keeps that value if a bounded read ends before it.
            this.boxId = 0L;
        }

        public GS2GC_204_059_OnLineBoxTaken(long _boxId)
        {
            this.boxId = _boxId;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            return 059;
        }
        
        public long getBoxId() 
        {
            return boxId;
        }
        public void setBoxId(long _boxId)
        {
            boxId = _boxId;
        }
        
        /// <summary>
        /// The body is a fixed 8 bytes, so a full package is 10.
        /// </summary>
        public int GetBufSize()
        {
            int _retBuffSize = 0;
            
            _retBuffSize += 8;  // boxId
            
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
        	// The read is skipped only when _finalPos is positive and the cursor has already
        	// reached it.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
            boxId = _buf.getLong();
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The id is written as a full 8-byte long, matching getLong on the reading side.
            _buf.putLong(boxId);
        }

        public byte[] makeFullPackage()
        {
            // This allocates 10 bytes and writes 204 and 59 before the id.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 059);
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
            _recBuf.put((byte) 059);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            // This produces the 8-byte body only.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
            // The array must begin with the id, since there are no order bytes and no end bound.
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
            // For id 5 the result is {boxId:5, }.
            _sb.Append("boxId").Append(":").Append(boxId.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
