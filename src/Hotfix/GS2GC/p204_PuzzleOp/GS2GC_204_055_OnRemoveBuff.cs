/*
 * Carries a single enum value, which is sent as a 4-byte int under the order bytes 204 and 55.
 * PutUnzipBuf casts the value to int, and ReadUnzipBuf casts the int back to the enum. makePackage
 * and readPackage deal with the body alone, while makeFullPackage adds the order bytes.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当buff被移除
    /// </summary>
    public class GS2GC_204_055_OnRemoveBuff : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix.HotfixEnum.EPuzzleBuffType buffType;  // EPuzzleBuffType
        public GS2GC_204_055_OnRemoveBuff()
        {
            // The default is NONE, and it stays in place if a bounded read ends before the field.
            this.buffType = Hotfix.HotfixEnum.EPuzzleBuffType.NONE;
        }

        public GS2GC_204_055_OnRemoveBuff(Hotfix.HotfixEnum.EPuzzleBuffType _buffType)
        {
            this.buffType = _buffType;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            return 055;
        }
        
        /// <summary>
        /// EPuzzleBuffType
        /// </summary>
        public Hotfix.HotfixEnum.EPuzzleBuffType getBuffType() 
        {
            return buffType;
        }

        /// <summary>
        /// EPuzzleBuffType
        /// </summary>
        public void setBuffType(Hotfix.HotfixEnum.EPuzzleBuffType _buffType)
        {
            buffType = _buffType;
        }
        
        public int GetBufSize()
        {
            int _retBuffSize = 0;
            
            // The enum always takes 4 bytes, so a full package is 6 bytes.
            _retBuffSize += 4;  // buffType
            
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
        	// The read is skipped only when _finalPos is positive and has already been reached.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
            // The cast is not checked, so an int with no named member is still stored, and
            // ToString then prints it as a number.
            buffType = (Hotfix.HotfixEnum.EPuzzleBuffType) _buf.getInt();
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // This writes the enum's underlying numeric value, which the reader casts back.
            _buf.putInt((int) buffType);
        }

        public byte[] makeFullPackage()
        {
            // This allocates 6 bytes and writes 204, then 55, then the value.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 055);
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
            _recBuf.put((byte) 055);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            // This produces only the 4-byte body.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
            // The array must begin with the value, since no end bound is applied.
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
            // This prints the enum member's name, or a number if the value has no name.
            _sb.Append("buffType").Append(":").Append(buffType.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
