/*
 * Carries a map-clean notice: the next map id and two flags, one saying whether the map is cleared
 * and one saying whether its clean reward was gained, in a fixed ten-byte payload. GetBufSize,
 * PutUnzipBuf and ReadUnzipBuf share the order long, byte, byte, and the full package puts the
 * order bytes 204 and 64 in front.
 */
namespace Hotfix.GS2GC.p204_PuzzleOp {    
    /// <summary>
    /// 地图清除，广播
    /// </summary>
    public class GS2GC_204_064_OnMapClean : ALBasicProtocolPack._IALProtocolStructure
    {
        private long mapId;    // long mapId 下一张地图
        private bool isMapClean;    // boolean isMapClean 地图是否已经清空
        private bool isGainMapCleanReward;    // boolean isGainMapCleanReward  是否获得地图清空的奖励

        /// <summary>
        /// Starts at map 0 with both flags false; a bounded read that ends early leaves these
        /// values in place.
        /// </summary>
        public GS2GC_204_064_OnMapClean()
        {
            mapId = 0;
            isMapClean = false;
            isGainMapCleanReward = false;
        }
        
        public GS2GC_204_064_OnMapClean(long _mapId, bool _isMapClean, bool _isGainMapCleanReward)
        {
            mapId = _mapId;
            isMapClean = _isMapClean;
            isGainMapCleanReward = _isGainMapCleanReward;
        }
        
        /// <summary>
        /// Must match the 204 and 64 written by both makeFullPackage overloads.
        /// </summary>
        public byte getMainOrder() 
        {
            return 204;
        }

        public byte getSubOrder() 
        {
            return 64;
        }
        
        /// <summary>
        /// 获得下一张地图
        /// </summary>
        /// <returns></returns>
        public long getMapId() 
        {
            return mapId;
        }

        /// <summary>
        /// 设置下一张地图
        /// </summary>
        /// <param name="_mapId"></param>
        public void setMapId(long _mapId) 
        {
            this.mapId = _mapId;
        }
        
        /// <summary>
        /// 获得地图是否已经清空
        /// </summary>
        /// <returns></returns>
        public bool getIsMapClean() 
        {
            return isMapClean;
        }

        /// <summary>
        /// 设置地图是否已经清空
        /// </summary>
        /// <param name="_isMapClean"></param>
        public void setIsMapClean(bool _isMapClean) 
        {
            this.isMapClean = _isMapClean;
        }
        
        /// <summary>
        /// 获得是否获得地图清空的奖励
        /// </summary>
        /// <returns></returns>
        public bool getIsGainMapCleanReward() 
        {
            return isGainMapCleanReward;
        }

        /// <summary>
        /// 设置是否获得地图清空的奖励
        /// </summary>
        /// <param name="_isGainMapCleanReward"></param>
        public void setIsGainMapCleanReward(bool _isGainMapCleanReward) 
        {
            this.isGainMapCleanReward = _isGainMapCleanReward;
        }
        
        /// <summary>
        /// The size is 8 for mapId plus 1 per flag, 10 bytes in all; GetFullPackBufSize gives 12.
        /// </summary>
        public int GetBufSize()
        {
            int nSize = 0;
            nSize += 8;
            nSize += 1;
            nSize += 1;
            return nSize;
        }
        
        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }
        
        /// <summary>
        /// With a positive _finalPos, reading stops before the first field that would start at or
        /// past it. A bound 8 bytes after the start reads only mapId and leaves both flags as they
        /// were; -1 from readPackage reads all three.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) 
        {
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            mapId = _buf.getLong();
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            // Any nonzero byte reads as true, not only the 1 that PutUnzipBuf writes.
            isMapClean = (_buf.get() != 0) ? true : false;
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            isGainMapCleanReward = (_buf.get() != 0) ? true : false;
        }
        
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) 
        {
            _buf.putLong(mapId);
            // Flags go out as exactly 1 or 0, one byte each.
            _buf.put((byte)(isMapClean ? 1 : 0));
            _buf.put((byte)(isGainMapCleanReward ? 1 : 0));
        }
        
        public byte[] makeFullPackage()
        {
            // Allocates 12 bytes: the order bytes 204 and 64, then the 10-byte payload.
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize()+2);
            _buf.put(204);
            _buf.put(64);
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
            _recBuf.put(64);
            PutUnzipBuf(_recBuf);
        }
        
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        
        /// <summary>
        /// Expects the bare payload starting at mapId, without order bytes.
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
            sb.Append("mapId").Append(":").Append(mapId.ToString()).Append(", ");
            sb.Append("isMapClean").Append(":").Append(isMapClean.ToString()).Append(", ");
            sb.Append("isGainMapCleanReward").Append(":").Append(isGainMapCleanReward.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
