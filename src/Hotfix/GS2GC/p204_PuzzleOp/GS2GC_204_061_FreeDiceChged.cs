/*
 * Carries a changed free dice count together with the remaining time until a free chance is
 * gained, as a fixed twelve-byte payload made of one int and one long. Size, write and read all
 * use that same int-then-long order, and the full package puts the order bytes 204 and 61 in
 * front.
 */
namespace Hotfix.GS2GC.p204_PuzzleOp {    
    /// <summary>
    /// 减少了次数，更新免费次数时间
    /// </summary>
    public class GS2GC_204_061_FreeDiceChged : ALBasicProtocolPack._IALProtocolStructure
    {
        private int freeDice;    // int freeDice
        private long leftGainFreeChanceTimeMs;    // long leftGainFreeChanceTimeMs

        public GS2GC_204_061_FreeDiceChged()
        {
            freeDice = 0;
            leftGainFreeChanceTimeMs = 0;
        }
        
        public GS2GC_204_061_FreeDiceChged(int _freeDice, long _leftGainFreeChanceTimeMs)
        {
            freeDice = _freeDice;
            leftGainFreeChanceTimeMs = _leftGainFreeChanceTimeMs;
        }
        
        /// <summary>
        /// Must match the 204 and 61 written by both makeFullPackage overloads.
        /// </summary>
        public byte getMainOrder() 
        {
            return 204;
        }

        public byte getSubOrder() 
        {
            return 61;
        }
        
        public int getFreeDice() 
        {
            return freeDice;
        }

        public void setFreeDice(int _freeDice) 
        {
            this.freeDice = _freeDice;
        }
        
        public long getLeftGainFreeChanceTimeMs() 
        {
            return leftGainFreeChanceTimeMs;
        }

        public void setLeftGainFreeChanceTimeMs(long _leftGainFreeChanceTimeMs) 
        {
            this.leftGainFreeChanceTimeMs = _leftGainFreeChanceTimeMs;
        }
        
        /// <summary>
        /// The payload has a fixed size: 4 for the int plus 8 for the long, 12 bytes in all;
        /// GetFullPackBufSize makes it 14.
        /// </summary>
        public int GetBufSize()
        {
            int nSize = 0;
            nSize += 4;
            nSize += 8;
            return nSize;
        }
        
        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }
        
        /// <summary>
        /// A positive _finalPos stops the read before a field once the position has reached it.
        /// With a bound 4 bytes after the start, only freeDice is read and leftGainFreeChanceTimeMs
        /// keeps its previous value. The -1 passed by readPackage disables the bound.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) 
        {
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            freeDice = _buf.getInt();
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            leftGainFreeChanceTimeMs = _buf.getLong();
        }
        
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) 
        {
            // The int comes first, then the long, matching the read order above.
            _buf.putInt(freeDice);
            
            _buf.putLong(leftGainFreeChanceTimeMs);
        }
        
        public byte[] makeFullPackage()
        {
            // Allocates 14 bytes: the two order bytes, then the 12-byte payload.
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize()+2);
            _buf.put(204);
            _buf.put(61);
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        
        /// <summary>
        /// A null buffer makes it return without writing anything.
        /// </summary>
        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if(_recBuf == null)
            {
                return;
            }
            _recBuf.put(204);
            _recBuf.put(61);
            PutUnzipBuf(_recBuf);
        }
        
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        
        /// <summary>
        /// Expects the bare payload starting at freeDice, without order bytes in front.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf buf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
            ReadUnzipBuf(buf, -1);
        }
        public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        /// <summary>
        /// 自定义的toString()方法
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("freeDice").Append(":").Append(freeDice.ToString()).Append(", ");
            sb.Append("leftGainFreeChanceTimeMs").Append(":").Append(leftGainFreeChanceTimeMs.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
