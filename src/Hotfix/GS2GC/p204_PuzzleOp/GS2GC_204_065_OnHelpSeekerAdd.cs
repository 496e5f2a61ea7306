/*
 * Wraps one Puzzle_PlayerInfo record in a message with the order bytes 204 and 65. The payload is
 * only a four-byte length followed by the record's own bytes; the length lets ReadUnzipBuf bound
 * the nested read and then jump to its end.
 */
using System.Text;
using ALBasicProtocolPack;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p204_PuzzleOp {    
    /// <summary>
    /// 新增一个助力者
    /// </summary>
    public class GS2GC_204_065_OnHelpSeekerAdd : ALBasicProtocolPack._IALProtocolStructure
    {
        private Hotfix . HotfixCommon . Puzzle_PlayerInfo playerInfo;    // Hotfix . HotfixCommon . Puzzle_PlayerInfo playerInfo 玩家信息

        /// <summary>
        /// Creates the record up front because ReadUnzipBuf fills it in place rather than replacing
        /// it.
        /// </summary>
        public GS2GC_204_065_OnHelpSeekerAdd()
        {
            playerInfo = new Puzzle_PlayerInfo();
        }
        
        /// <summary>
        /// Keeps the given reference; a null record makes GetBufSize, PutUnzipBuf and ToString
        /// throw.
        /// </summary>
        public GS2GC_204_065_OnHelpSeekerAdd(Hotfix . HotfixCommon . Puzzle_PlayerInfo _playerInfo)
        {
            playerInfo = _playerInfo;
        }
        
        public byte getMainOrder() 
        {
            return 204;
        }

        public byte getSubOrder() 
        {
            return 65;
        }
        
        public Hotfix . HotfixCommon . Puzzle_PlayerInfo getPlayerInfo() 
        {
            return playerInfo;
        }

        public void setPlayerInfo(Hotfix . HotfixCommon . Puzzle_PlayerInfo _playerInfo) 
        {
            this.playerInfo = _playerInfo;
        }
        
        /// <summary>
        /// The size is 4 for the length prefix plus the record's own size: a 20-byte record gives
        /// 24 here and 26 as a full package.
        /// </summary>
        public int GetBufSize()
        {
            int nSize = 0;
            nSize += 4+playerInfo.GetBufSize();
            return nSize;
        }
        
        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }
        
        /// <summary>
        /// If a positive _finalPos has already been reached, nothing is read and playerInfo stays
        /// as it was. Otherwise the record is parsed up to start+length, and the position is set to
        /// that end whether or not the record used all of it.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) 
        {
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            int t_playerInfoLength = _buf.getInt();
            int _playerInfoPos = _buf.getCurPos();
            playerInfo.ReadUnzipBuf(_buf, _playerInfoPos + t_playerInfoLength);
            _buf.setPosition(_playerInfoPos + t_playerInfoLength);
        }
        
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) 
        {
            // The prefix from GetBufSize must equal what PutUnzipBuf writes, because the reader
            // jumps by exactly that many bytes.
            _buf.putInt(playerInfo.GetBufSize());
            playerInfo.PutUnzipBuf(_buf);
        }
        
        public byte[] makeFullPackage()
        {
            // Allocates the record size plus 4 for the prefix and 2 for the order bytes.
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize()+2);
            _buf.put(204);
            _buf.put(65);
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
            _recBuf.put(65);
            PutUnzipBuf(_recBuf);
        }
        
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        
        /// <summary>
        /// Expects the bare payload starting at the length prefix, without order bytes.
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
            sb.Append("playerInfo").Append(":").Append(playerInfo.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
