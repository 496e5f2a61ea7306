/*
 * Carries one nested cube record, written as a 4-byte length followed by the record's own body.
 * makeFullPackage also puts the order bytes 204 and 52 in front. Because of the length prefix,
 * ReadUnzipBuf can limit the nested read to the record and then set the cursor to the record's
 * end. The nested object is filled in place when reading, so cubeInfo must not be null at that
 * point.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当解锁宫格
    /// </summary>
    public class GS2GC_204_052_OnRevealCube : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix.HotfixCommon.Common_PuzzleCube cubeInfo;
        public GS2GC_204_052_OnRevealCube()
        {
            // The nested record is created up front, because ReadUnzipBuf fills it in place rather
            // than creating one.
            this.cubeInfo = new Hotfix.HotfixCommon.Common_PuzzleCube();
        }

        public GS2GC_204_052_OnRevealCube(Hotfix.HotfixCommon.Common_PuzzleCube _cubeInfo)
        {
            this.cubeInfo = _cubeInfo;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            return 052;
        }
        
        public Hotfix.HotfixCommon.Common_PuzzleCube getCubeInfo()
        {
            return cubeInfo;
        }
        public void setCubeInfo(Hotfix.HotfixCommon.Common_PuzzleCube _cubeInfo)
        {
            cubeInfo = _cubeInfo;
        }
        
        /// <summary>
        /// This counts 4 bytes for the length prefix plus a fixed 12 for cubeInfo, giving 16, or 18
        /// with the order bytes.
        /// </summary>
        public int GetBufSize()
        {
            int _retBuffSize = 0;
            
            _retBuffSize += 4 + 12;  // cubeInfo
            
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
        	// If the outer bound has already been reached, neither the length nor the record is
        	// read.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
			// The prefix gives the byte length of the nested body, and __structPos marks where
			// that body starts.
			int __structSize = _buf.getInt();
			int __structPos = _buf.getCurPos();
            // The nested read is bounded at start plus length; for example, a 12-byte body
            // starting at position 6 stops at 18.
            cubeInfo.ReadUnzipBuf(_buf, __structPos + __structSize);
            // The cursor jumps to the end of the nested body whatever the child read, so any bytes
            // it left unread are skipped.
            _buf.setPosition(__structPos + __structSize);
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The prefix is taken from the child's own GetBufSize so that it matches what the
            // child writes next.
            _buf.putInt(cubeInfo.GetBufSize());
        	cubeInfo.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            // This allocates GetBufSize plus 2 and writes the two order bytes before the length
            // prefix.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 052);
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
            _recBuf.put((byte) 052);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
            // The outer bound is disabled here, but the nested read is still limited by its own
            // length prefix.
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
            // This relies on the nested record's ToString for the inner text.
            _sb.Append("cubeInfo").Append(":").Append(cubeInfo.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
