/*
 * Lists one or more cids to remove together with an activity id, under the order bytes 204 and 66.
 * The payload is a 16-bit count, that many eight-byte cids, then the eight-byte activity id.
 * GetBufSize, PutUnzipBuf and ReadUnzipBuf all follow that same layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp {    
    /// <summary>
    /// 删除一个或者多个助力玩家
    /// </summary>
    public class GS2GC_204_066_OnHelpSeekerRemove : ALBasicProtocolPack._IALProtocolStructure
    {
        private List<long> cidList;    // List<long> cidList 要删除助力列表
        private long activityId;    // long activityId 活动ID

        /// <summary>
        /// Gives cidList an empty instance so that Count and Add work on a fresh message.
        /// </summary>
        public GS2GC_204_066_OnHelpSeekerRemove()
        {
            cidList = new List<long>();
            activityId = 0;
        }
        
        /// <summary>
        /// Stores the list reference, not a copy; a null list makes GetBufSize and PutUnzipBuf
        /// throw.
        /// </summary>
        public GS2GC_204_066_OnHelpSeekerRemove(List<long> _cidList, long _activityId)
        {
            cidList = _cidList;
            activityId = _activityId;
        }
        
        /// <summary>
        /// Must match the 204 and 66 written by both makeFullPackage overloads.
        /// </summary>
        public byte getMainOrder() 
        {
            return 204;
        }

        public byte getSubOrder() 
        {
            return 66;
        }
        
        /// <summary>
        /// 获得要删除助力列表
        /// </summary>
        /// <returns></returns>
        public List<long> getCidList() 
        {
            return cidList;
        }

        /// <summary>
        /// 设置要删除助力列表
        /// </summary>
        /// <param name="_cidList"></param>
        public void addCidList(long _cidList) 
        {
            this.cidList.Add(_cidList);
        }
        
        /// <summary>
        /// 获得活动ID
        /// </summary>
        /// <returns></returns>
        public long getActivityId() 
        {
            return activityId;
        }

        /// <summary>
        /// 设置活动ID
        /// </summary>
        /// <param name="_activityId"></param>
        public void setActivityId(long _activityId) 
        {
            this.activityId = _activityId;
        }
        
        /// <summary>
        /// The size is 2 for the count, 8 per cid and 8 for activityId. Three cids give 2+24+8 = 34
        /// bytes, or 36 as a full package; an empty list still costs 10.
        /// </summary>
        public int GetBufSize()
        {
            int nSize = 0;
            nSize += 2;
            for(int i=0; i<cidList.Count; i++)
            {
                nSize += 8;
            }
            nSize += 8;
            return nSize;
        }
        
        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }
        
        /// <summary>
        /// Read cids are appended to whatever cidList already holds. The bound is checked only
        /// before the count and before activityId, never inside the loop, so once the count is
        /// read, all of its cids are read.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) 
        {
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            // A count read as zero or negative leaves the loop unrun.
            short cidList_count = _buf.getShort();
            for(int i=0; i<cidList_count; i++)
            {
                long cidList_tmp = 0;
                cidList_tmp = _buf.getLong();
                cidList.Add(cidList_tmp);
            }
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            activityId = _buf.getLong();
        }
        
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) 
        {
            // The count is cast to short, so at most 32767 cids read back as written.
            _buf.putShort((short)cidList.Count);
            for(int i=0; i<cidList.Count; i++)
            {
                _buf.putLong(cidList[i]);
            }
            _buf.putLong(activityId);
        }
        
        public byte[] makeFullPackage()
        {
            // Allocates the payload size plus 2 for the order bytes 204 and 66.
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize()+2);
            _buf.put(204);
            _buf.put(66);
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
            _recBuf.put(66);
            PutUnzipBuf(_recBuf);
        }
        
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        
        /// <summary>
        /// Expects the bare payload starting at the count, without order bytes.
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
            sb.Append("cidList").Append(":").Append(cidList.ToString()).Append(", ");
            sb.Append("activityId").Append(":").Append(activityId.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
