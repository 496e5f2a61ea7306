/*
 * Carries a puzzle marquee message: a player's cid and name, the marquee type, the item gained and
 * the activity type, serialised in that order. The two enums travel as four-byte ints and the item
 * as a length-prefixed nested record, while the name's size and layout come from the protocol
 * library's string helpers. The full package puts the order bytes 204 and 63 in front.
 */
using System;
using System.Text;
using ALBasicProtocolPack;
using Common;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;

namespace Hotfix.GS2GC.p204_PuzzleOp {    
    /// <summary>
    /// 拼图的跑马灯广播
    /// </summary>
    public class GS2GC_204_063_OnPuzzleMarquee : ALBasicProtocolPack._IALProtocolStructure
    {
        private long cid;    // long cid 玩家的cid
        private string playerName;   // String playerName  玩家的名字
        private Hotfix . HotfixEnum . EPuzzleMarqueeType marqueeType;    // Hotfix . HotfixEnum . EPuzzleMarqueeType marqueeType  跑马灯的类型
        private Common . Common_ItemInfo gainItem;    // Common . Common_ItemInfo gainItem 获得的物品
        private Hotfix . HotfixEnum . EPuzzleActivityType activityType;    // Hotfix . HotfixEnum . EPuzzleActivityType activityType

        /// <summary>
        /// Starts with an empty name and a fresh item, so ToString, GetBufSize and ReadUnzipBuf can
        /// run before any setter; ReadUnzipBuf fills this same item object rather than creating a
        /// new one.
        /// </summary>
        public GS2GC_204_063_OnPuzzleMarquee()
        {
            cid = 0;
            playerName = "";
            marqueeType = EPuzzleMarqueeType.NONE;
            gainItem = new Common_ItemInfo();
            activityType = EPuzzleActivityType.NONE;
        }
        
        /// <summary>
        /// Keeps the given references. A null _gainItem makes GetBufSize and PutUnzipBuf throw, and
        /// a null _playerName makes ToString throw.
        /// </summary>
        public GS2GC_204_063_OnPuzzleMarquee(long _cid, string _playerName, Hotfix . HotfixEnum . EPuzzleMarqueeType _marqueeType, Common . Common_ItemInfo _gainItem, Hotfix . HotfixEnum . EPuzzleActivityType _activityType)
        {
            cid = _cid;
            playerName = _playerName;
            marqueeType = _marqueeType;
            gainItem = _gainItem;
            activityType = _activityType;
        }
        
        /// <summary>
        /// Must match the 204 and 63 written by both makeFullPackage overloads.
        /// </summary>
        public byte getMainOrder() 
        {
            return 204;
        }

        public byte getSubOrder() 
        {
            return 63;
        }
        
        public long getCid() 
        {
            return cid;
        }

        public void setCid(long _cid) 
        {
            this.cid = _cid;
        }
        
        public string getPlayerName() 
        {
            return playerName;
        }

        public void setPlayerName(string _playerName) 
        {
            this.playerName = _playerName;
        }
        
        public Hotfix . HotfixEnum . EPuzzleMarqueeType getMarqueeType() 
        {
            return marqueeType;
        }

        public void setMarqueeType(Hotfix . HotfixEnum . EPuzzleMarqueeType _marqueeType) 
        {
            this.marqueeType = _marqueeType;
        }
        
        public Common . Common_ItemInfo getGainItem() 
        {
            return gainItem;
        }

        public void setGainItem(Common . Common_ItemInfo _gainItem) 
        {
            this.gainItem = _gainItem;
        }
        
        public Hotfix . HotfixEnum . EPuzzleActivityType getActivityType() 
        {
            return activityType;
        }

        public void setActivityType(Hotfix . HotfixEnum . EPuzzleActivityType _activityType) 
        {
            this.activityType = _activityType;
        }
        
        /// <summary>
        /// The total is 8 for cid, the library-computed size of the name, 4 for the marquee type, 4
        /// plus the item's own size, and 4 for the activity type. With an item of nested size 10
        /// and a name of size S, that is 8+S+4+14+4 = 30+S.
        /// </summary>
        public int GetBufSize()
        {
            int nSize = 0;
            nSize += 8;
            nSize += ALBasicProtocolPack.ALProtocolCommon.GetStringBufSize(playerName);
            nSize += 4;
            nSize += 4+gainItem.GetBufSize();
            nSize += 4;
            return nSize;
        }
        
        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }
        
        /// <summary>
        /// Reads the fields in write order. With a positive _finalPos, it returns before any field
        /// once the position has reached that end, and the later fields keep their values;
        /// readPackage passes -1, which removes the bound.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) 
        {
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            cid = _buf.getLong();
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            playerName = _buf.getString();
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            // The int is cast straight to the enum, so a value with no named member is kept rather
            // than rejected; the same applies to activityType.
            marqueeType = (Hotfix . HotfixEnum . EPuzzleMarqueeType)(_buf.getInt());
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            // Reads the item into the existing gainItem, bounded to its length, then jumps to the
            // end of that length so unread item bytes do not shift activityType.
            int t_gainItemLength = _buf.getInt();
            int _gainItemPos = _buf.getCurPos();
            gainItem.ReadUnzipBuf(_buf, _gainItemPos + t_gainItemLength);
            _buf.setPosition(_gainItemPos + t_gainItemLength);
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            activityType = (Hotfix . HotfixEnum . EPuzzleActivityType)(_buf.getInt());
        }
        
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) 
        {
            _buf.putLong(cid);
            _buf.putString(playerName);
            _buf.putInt((int)(marqueeType));
            // This length prefix must equal what gainItem.PutUnzipBuf writes, since the reader
            // skips exactly that many bytes.
            _buf.putInt(gainItem.GetBufSize());
            gainItem.PutUnzipBuf(_buf);
            _buf.putInt((int)(activityType));
        }
        
        public byte[] makeFullPackage()
        {
            // Allocates the payload size plus 2 for the order bytes 204 and 63.
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize()+2);
            _buf.put(204);
            _buf.put(63);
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
            _recBuf.put(63);
            PutUnzipBuf(_recBuf);
        }
        
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        
        /// <summary>
        /// Expects the bare payload starting at cid, with no order bytes in front.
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
            sb.Append("cid").Append(":").Append(cid.ToString()).Append(", ");
            sb.Append("playerName").Append(":").Append(playerName.ToString()).Append(", ");
            sb.Append("marqueeType").Append(":").Append(marqueeType.ToString()).Append(", ");
            sb.Append("gainItem").Append(":").Append(gainItem.ToString()).Append(", ");
            sb.Append("activityType").Append(":").Append(activityType.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
