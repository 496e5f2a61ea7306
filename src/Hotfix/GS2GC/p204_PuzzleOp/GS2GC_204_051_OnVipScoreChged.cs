/*
 * Carries a single int score and serializes it as a 4-byte body. makeFullPackage puts the order
 * bytes 204 and 51 in front of that body, and makePackage leaves them out. readPackage and
 * ReadUnzipBuf read the body alone, so the caller must consume the order bytes before calling
 * them. Any int value makes the round trip unchanged, negative values included.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 当沉迷分数发生变化
    /// </summary>
    public class GS2GC_204_051_OnVipScoreChged : ALBasicProtocolPack._IALProtocolStructure
    {
        private int vipScore;  // 防沉迷分数，为负数表示不可游玩
        /// <summary>
        /// A new instance holds 0, and a bounded read that is already at its end leaves that value
        /// in place.
        /// </summary>
        public GS2GC_204_051_OnVipScoreChged()
        {
            this.vipScore = 0;
        }

        public GS2GC_204_051_OnVipScoreChged(int _vipScore)
        {
            this.vipScore = _vipScore;
        }

        public byte getMainOrder()
        {
            return 204;
        }
        public byte getSubOrder()
        {
            // This must match the second byte that makeFullPackage writes.
            return 051;
        }
        
        /// <summary>
        /// 防沉迷分数，为负数表示不可游玩
        /// </summary>
        public int getVipScore() 
        {
            return vipScore;
        }

        /// <summary>
        /// 防沉迷分数，为负数表示不可游玩
        /// </summary>
        public void setVipScore(int _vipScore)
        {
            vipScore = _vipScore;
        }
        
        /// <summary>
        /// The body is always 4 bytes, so a full package is 6 bytes.
        /// </summary>
        public int GetBufSize()
        {
            int _retBuffSize = 0;
            
            _retBuffSize += 4;  // vipScore
            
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
        	// The read is skipped only when _finalPos is positive and the cursor is at or past it;
        	// with -1 the score is always read.
        	if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
        	{
        		return;
        	}
            vipScore = _buf.getInt();
        }

        /// <param name="_buf">已经预备了足够内存的 buf 。</param>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The value is written exactly as given; nothing clamps it to any range.
            _buf.putInt(vipScore);
        }

        public byte[] makeFullPackage()
        {
            // This allocates 6 bytes and writes 204, then 51, then the score.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte) 204);
            _buf.put((byte) 051);
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        

        /// <param name="_recBuf">已经预备了足够内存的 ALProtocolBuf 。</param>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
        	// A null buffer makes this method return quietly without writing.
        	if (_recBuf == null)
        	{
        		return;
        	}
            _recBuf.put((byte) 204);
            _recBuf.put((byte) 051);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            // This produces the 4-byte body with no order bytes.
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <param name="_buf">仅包含内置协议数据。不包含头部信息。</param>
        public void readPackage(byte[] _buf) 
        {
            // The array is wrapped and read from its start with no end bound, so it must begin
            // directly with the score.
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
            // For a score of -1 the result is {vipScore:-1, }.
            _sb.Append("{");
            _sb.Append("vipScore").Append(":").Append(vipScore.ToString()).Append(", ");
            _sb.Append("}");
            return _sb.ToString();
        }
    }
}
