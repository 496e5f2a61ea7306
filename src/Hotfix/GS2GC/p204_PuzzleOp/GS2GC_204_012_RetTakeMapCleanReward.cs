/*
 * Holds a result code and a map id and converts them to and from the byte layout used with
 * ALProtocolBuf. To send, makeFullPackage writes the order bytes 204 and 12 ahead of the body,
 * while makePackage writes the body alone. To receive, readPackage or ReadUnzipBuf take a buffer
 * whose two order bytes have already been consumed. The body is errCode as 4 bytes, then mapId as
 * 8 bytes. PutUnzipBuf, ReadUnzipBuf and GetBufSize must all keep that same order and those same
 * sizes.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 领取生涯地图通关奖励返回
    /// </summary>
    public class GS2GC_204_012_RetTakeMapCleanReward : ALBasicProtocolPack._IALProtocolStructure
    {
        private int errCode;  // == 0 表示成功。< 0 表示服务器出错，> 0 表示 _EN_Err_Code 错误信息
        private long mapId;
        /// <summary>
        /// Both fields start at zero, and a read that stops early at a positive _finalPos leaves a
        /// field at whatever it held before.
        /// </summary>
        public GS2GC_204_012_RetTakeMapCleanReward()
        {
            this.errCode = 0;
            this.mapId = 0L;
        }

        public GS2GC_204_012_RetTakeMapCleanReward(int _errCode, long _mapId)
        {
            this.errCode = _errCode;
            this.mapId = _mapId;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        /// <summary>
        /// Together with getMainOrder this pair must equal the two bytes makeFullPackage writes,
        /// 204 then 12.
        /// </summary>
        public byte getSubOrder()
        {
            return 012;
        }
        
        /// <summary>
        /// == 0 表示成功。< 0 表示服务器出错，> 0 表示 _EN_Err_Code 错误信息
        /// </summary>
        public int getErrCode() 
        {
            return errCode;
        }

        /// <summary>
        /// == 0 表示成功。< 0 表示服务器出错，> 0 表示 _EN_Err_Code 错误信息
        /// </summary>
        public void setErrCode(int _errCode)
        {
            errCode = _errCode;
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
        /// The size is fixed at 4 + 8 = 12 bytes for the body, and GetFullPackBufSize adds the 2
        /// order bytes for 14.
        /// </summary>
        public int GetBufSize()
        {
            int _retBuffSize = 0;
            
            _retBuffSize += 4;  // errCode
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
        	// A positive _finalPos whose position the cursor has already reached ends the read
        	// with nothing changed; readPackage passes -1, which turns this check off.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
            errCode = _buf.getInt();
        	// The bound is checked again between fields, so if the body holds only 4 bytes and
        	// ends at _finalPos, errCode is set and mapId keeps its old value.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
            mapId = _buf.getLong();
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // This writes in exactly the order ReadUnzipBuf reads, and the buffer needs room for
            // GetBufSize bytes.
            _buf.putInt(errCode);
            _buf.putLong(mapId);
        }

        public byte[] makeFullPackage()
        {
            // Exactly 14 bytes are allocated, and the order bytes come first so a receiver can
            // route the message before reading the body.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 012);
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        

        /// <param name="_recBuf">已经预备了足够内存的 ALProtocolBuf 。</param>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
        	// A null buffer makes this method return without writing anything.
        	if (_recBuf == null)
        	{
        		return;
        	}
            _recBuf.put((byte) 204);
            _recBuf.put((byte) 012);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            // This writes only the 12-byte body, which is the form readPackage expects.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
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
            // The result looks like {errCode:0, mapId:7, }, and the separator also follows the
            // last field.
            _sb.Append("{");
            _sb.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
            _sb.Append("mapId").Append(":").Append(mapId.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
