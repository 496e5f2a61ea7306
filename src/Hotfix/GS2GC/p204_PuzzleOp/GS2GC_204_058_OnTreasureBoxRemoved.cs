/*
 * Carries a single long id and serializes it as an 8-byte body under the order bytes 204 and 58.
 * Writes go through PutUnzipBuf. Reads go through ReadUnzipBuf, which stops early only when a
 * positive end position has already been reached. makeFullPackage produces 10 bytes in total, and
 * makePackage produces the 8-byte body alone.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当宝箱被移除
    /// </summary>
    public class GS2GC_204_058_OnTreasureBoxRemoved : ALBasicProtocolPack._IALProtocolStructure
    {
        private long instanceId;  // 宝箱的实例uid
        /// <summary>
        /// A new instance holds 0, which stays if a bounded read stops before the id.
        /// </summary>
        public GS2GC_204_058_OnTreasureBoxRemoved()
        {
            this.instanceId = 0L;
        }

        public GS2GC_204_058_OnTreasureBoxRemoved(long _instanceId)
        {
            this.instanceId = _instanceId;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            // This must equal the second byte written by makeFullPackage.
            return 058;
        }
        
        /// <summary>
        /// 宝箱的实例uid
        /// </summary>
        public long getInstanceId() 
        {
            return instanceId;
        }

        /// <summary>
        /// 宝箱的实例uid
        /// </summary>
        public void setInstanceId(long _instanceId)
        {
            instanceId = _instanceId;
        }
        
        /// <summary>
        /// The body is always 8 bytes, and adding the order bytes gives 10.
        /// </summary>
        public int GetBufSize()
        {
            int _retBuffSize = 0;
            
            _retBuffSize += 8;  // instanceId
            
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
        	// With -1, as readPackage passes, the id is always read.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
            instanceId = _buf.getLong();
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The full long value is written as 8 bytes.
            _buf.putLong(instanceId);
        }

        public byte[] makeFullPackage()
        {
            // This allocates 10 bytes and writes 204, then 58, then the id.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 058);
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
            _recBuf.put((byte) 058);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            // This returns only the 8-byte id.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
            // The array must start directly with the id.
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
            // For id 42 the result is {instanceId:42, }.
            _sb.Append("instanceId").Append(":").Append(instanceId.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
