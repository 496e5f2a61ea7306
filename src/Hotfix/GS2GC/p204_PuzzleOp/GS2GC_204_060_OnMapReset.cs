/*
 * Carries a single long map id as an 8-byte body under the order bytes 204 and 60. makeFullPackage
 * writes the order bytes and then the id, while makePackage writes the id alone. readPackage reads
 * the id from a body that has no order bytes in front of it.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当地图重置完毕 
    /// </summary>
    public class GS2GC_204_060_OnMapReset : ALBasicProtocolPack._IALProtocolStructure
    {
        private long mapId;
        public GS2GC_204_060_OnMapReset()
        {
            // A new instance holds 0, which survives if a bounded read stops before the field.
            this.mapId = 0L;
        }

        public GS2GC_204_060_OnMapReset(long _mapId)
        {
            this.mapId = _mapId;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            return 060;
        }
        
        public long getMapId() 
        {
            return mapId;
        }
        public void setMapId(long _mapId)
        {
            mapId = _mapId;
        }
        
        /// <summary>
        /// The size is fixed at 8 bytes for the body and 10 with the order bytes.
        /// </summary>
        public int GetBufSize()
        {
            int _retBuffSize = 0;
            
            _retBuffSize += 8;  // mapId
            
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
        	// When -1 is passed, as readPackage does, the bound is ignored and the id is always
        	// read.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
            mapId = _buf.getLong();
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The id is written as 8 bytes, in the same order the reader consumes it.
            _buf.putLong(mapId);
        }

        public byte[] makeFullPackage()
        {
            // This allocates 10 bytes and writes 204, then 60, then the id.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 060);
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
            _recBuf.put((byte) 060);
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
            // The array must start with the id.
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
            // For map 3 the result is {mapId:3, }.
            _sb.Append("mapId").Append(":").Append(mapId.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
