/*
 * Holds the puzzle state returned for initialisation: the free dice count, the opened cubes, the
 * taken line boxes, buffs, treasure boxes, the map id, the time left to gain a free chance, and
 * two map-clean flags. It converts that state to and from a flat byte payload. GetBufSize predicts
 * the payload length exactly, PutUnzipBuf writes the fields in declaration order, and ReadUnzipBuf
 * reads them back in that same order, so all three must change together whenever a field is added
 * or moved. The makeFullPackage overloads put the order bytes 204 and 101 in front, while
 * makePackage and readPackage deal only with the bare payload. Each nested record travels behind a
 * four-byte length, so the reader can jump past it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p204_PuzzleDiamondOp {    
    /// <summary>
    /// 初始化返回
    /// </summary>
    public class GS2GC_204_101_RetPuzzleInit : ALBasicProtocolPack._IALProtocolStructure
    {
        private int freeDice;    // int freeDice 免费骰子次数
        /// <summary>
        /// All four list fields start empty and only grow, through the add methods or through
        /// ReadUnzipBuf; nothing in the class clears them.
        /// </summary>
        private List<Hotfix . HotfixCommon . Common_PuzzleCube> openedCubes;    // List<Hotfix . HotfixCommon . Common_PuzzleCube> openedCubes
        /// <summary>
        /// Line boxes are plain longs with no per-entry length, eight bytes each on the wire.
        /// </summary>
        private List<long> takenLineBoxes;    // List<long> takenLineBoxes
        private List<Hotfix . HotfixCommon . Puzzle_Buff> buffList;    // List<Hotfix . HotfixCommon . Puzzle_Buff> buffList 拥有的buff
        private List<Hotfix . HotfixCommon . Puzzle_TreasureBox> treasureBoxes;    // List<Hotfix . HotfixCommon . Puzzle_TreasureBox> treasureBoxes 宝箱
        private long mapId;    // long mapId 当前地图ID
        /// <summary>
        /// Written and read as a raw eight-byte long; the class does no unit conversion and no
        /// countdown of its own.
        /// </summary>
        private long leftGainFreeChanceTimeMs;    // long leftGainFreeChanceTimeMs 获得免费次数剩余时间
        private bool isMapClean;    // boolean isMapClean 当前地图是否清空
        private bool isGainMapCleanReward;    // boolean isGainMapCleanReward  是否获得过地图清空奖励

        /// <summary>
        /// Gives every list an empty instance, so Count and Add in GetBufSize, PutUnzipBuf and
        /// ReadUnzipBuf work without null checks; readPackage on a fresh instance relies on this.
        /// </summary>
        public GS2GC_204_101_RetPuzzleInit()
        {
            freeDice = 0;
            openedCubes = new List<Hotfix.HotfixCommon.Common_PuzzleCube>();
            takenLineBoxes = new List<long>();
            buffList = new List<Hotfix.HotfixCommon.Puzzle_Buff>();
            treasureBoxes = new List<Hotfix.HotfixCommon.Puzzle_TreasureBox>();
            mapId = 0;
            leftGainFreeChanceTimeMs = 0;
            isMapClean = false;
            isGainMapCleanReward = false;
        }
        
        /// <summary>
        /// Stores the given list references as they are, not copies, so later changes to the
        /// caller's lists appear in this message; a null list makes GetBufSize and PutUnzipBuf
        /// throw when they read its Count.
        /// </summary>
        public GS2GC_204_101_RetPuzzleInit(int _freeDice, List<Hotfix . HotfixCommon . Common_PuzzleCube> _openedCubes, List<long> _takenLineBoxes, List<Hotfix . HotfixCommon . Puzzle_Buff> _buffList, List<Hotfix . HotfixCommon . Puzzle_TreasureBox> _treasureBoxes, long _mapId, long _leftGainFreeChanceTimeMs, bool _isMapClean, bool _isGainMapCleanReward)
        {
            freeDice = _freeDice;
            openedCubes = _openedCubes;
            takenLineBoxes = _takenLineBoxes;
            buffList = _buffList;
            treasureBoxes = _treasureBoxes;
            mapId = _mapId;
            leftGainFreeChanceTimeMs = _leftGainFreeChanceTimeMs;
            isMapClean = _isMapClean;
            isGainMapCleanReward = _isGainMapCleanReward;
        }
        
        /// <summary>
        /// The pair 204 and 101 returned here must match the two bytes that both makeFullPackage
        /// overloads write first.
        /// </summary>
        public byte getMainOrder() 
        {
            return 204;
        }

        public byte getSubOrder() 
        {
            return 101;
        }
        
        /// <summary>
        /// 获得免费骰子次数
        /// </summary>
        /// <returns></returns>
        public int getFreeDice() 
        {
            return freeDice;
        }

        /// <summary>
        /// 设置免费骰子次数
        /// </summary>
        /// <param name="_freeDice"></param>
        public void setFreeDice(int _freeDice) 
        {
            this.freeDice = _freeDice;
        }
        
        /// <summary>
        /// Returns the list itself, so a caller can change it directly and the change is
        /// serialised.
        /// </summary>
        public List<Hotfix . HotfixCommon . Common_PuzzleCube> getOpenedCubes() 
        {
            return openedCubes;
        }

        /// <summary>
        /// Appends with no duplicate check, so adding the same cube twice sends it twice; the same
        /// holds for the other add methods.
        /// </summary>
        public void addOpenedCubes(Hotfix . HotfixCommon . Common_PuzzleCube _openedCubes) 
        {
            this.openedCubes.Add(_openedCubes);
        }
        
        public List<long> getTakenLineBoxes() 
        {
            return takenLineBoxes;
        }

        public void addTakenLineBoxes(long _takenLineBoxes) 
        {
            this.takenLineBoxes.Add(_takenLineBoxes);
        }
        
        /// <summary>
        /// 获得拥有的buff
        /// </summary>
        /// <returns></returns>
        public List<Hotfix . HotfixCommon . Puzzle_Buff> getBuffList() 
        {
            return buffList;
        }

        /// <summary>
        /// 设置拥有的buff
        /// </summary>
        /// <param name="_buffList"></param>
        public void addBuffList(Hotfix . HotfixCommon . Puzzle_Buff _buffList) 
        {
            this.buffList.Add(_buffList);
        }
        
        /// <summary>
        /// 获得宝箱
        /// </summary>
        /// <returns></returns>
        public List<Hotfix . HotfixCommon . Puzzle_TreasureBox> getTreasureBoxes() 
        {
            return treasureBoxes;
        }

        /// <summary>
        /// 设置宝箱
        /// </summary>
        /// <param name="_treasureBoxes"></param>
        public void addTreasureBoxes(Hotfix . HotfixCommon . Puzzle_TreasureBox _treasureBoxes) 
        {
            this.treasureBoxes.Add(_treasureBoxes);
        }
        
        /// <summary>
        /// 获得当前地图ID
        /// </summary>
        /// <returns></returns>
        public long getMapId() 
        {
            return mapId;
        }

        /// <summary>
        /// 设置当前地图ID
        /// </summary>
        /// <param name="_mapId"></param>
        public void setMapId(long _mapId) 
        {
            this.mapId = _mapId;
        }
        
        /// <summary>
        /// 获得获得免费次数剩余时间
        /// </summary>
        /// <returns></returns>
        public long getLeftGainFreeChanceTimeMs() 
        {
            return leftGainFreeChanceTimeMs;
        }

        /// <summary>
        /// 设置获得免费次数剩余时间
        /// </summary>
        /// <param name="_leftGainFreeChanceTimeMs"></param>
        public void setLeftGainFreeChanceTimeMs(long _leftGainFreeChanceTimeMs) 
        {
            this.leftGainFreeChanceTimeMs = _leftGainFreeChanceTimeMs;
        }
        
        /// <summary>
        /// 获得当前地图是否清空
        /// </summary>
        /// <returns></returns>
        public bool getIsMapClean() 
        {
            return isMapClean;
        }

        /// <summary>
        /// 设置当前地图是否清空
        /// </summary>
        /// <param name="_isMapClean"></param>
        public void setIsMapClean(bool _isMapClean) 
        {
            this.isMapClean = _isMapClean;
        }
        
        /// <summary>
        /// 获得是否获得过地图清空奖励
        /// </summary>
        /// <returns></returns>
        public bool getIsGainMapCleanReward() 
        {
            return isGainMapCleanReward;
        }

        /// <summary>
        /// 设置是否获得过地图清空奖励
        /// </summary>
        /// <param name="_isGainMapCleanReward"></param>
        public void setIsGainMapCleanReward(bool _isGainMapCleanReward) 
        {
            this.isGainMapCleanReward = _isGainMapCleanReward;
        }
        
        /// <summary>
        /// Counts the payload only, without the two order bytes: 4 for freeDice, a 2-byte count per
        /// list, 4 plus the nested size for each cube, buff and box, 8 per line box, 8 each for
        /// mapId and the time, and 1 per flag. With all lists empty that is 4+2+2+2+2+8+8+1+1 = 30.
        /// Adding one line box and one buff of nested size 6 gives 30+8+(4+6) = 48.
        /// </summary>
        public int GetBufSize()
        {
            int nSize = 0;
            nSize += 4;
            nSize += 2;
            for(int i=0; i<openedCubes.Count; i++)
            {
                // The extra 4 is the length prefix that PutUnzipBuf writes before each cube.
                nSize += 4+openedCubes[i].GetBufSize();
            }
            nSize += 2;
            for(int i=0; i<takenLineBoxes.Count; i++)
            {
                nSize += 8;
            }
            nSize += 2;
            for(int i=0; i<buffList.Count; i++)
            {
                nSize += 4+buffList[i].GetBufSize();
            }
            nSize += 2;
            for(int i=0; i<treasureBoxes.Count; i++)
            {
                nSize += 4+treasureBoxes[i].GetBufSize();
            }
            nSize += 8;
            nSize += 8;
            nSize += 1;
            nSize += 1;
            return nSize;
        }
        
        /// <summary>
        /// Adds the main and sub order bytes, so the all-empty case goes from 30 to 32, which is
        /// exactly what makeFullPackage allocates.
        /// </summary>
        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }
        
        /// <summary>
        /// Reads the fields in the order PutUnzipBuf writes them. A positive _finalPos marks the
        /// end of this record inside a larger buffer. Before each top-level field the position is
        /// checked, and once it has reached that end the method returns; the remaining fields keep
        /// their current values, which are the constructor defaults on a fresh instance. A
        /// _finalPos of zero or less, such as the -1 from readPackage, disables the checks. The
        /// checks sit only between fields, so once a list's count is read, the whole list is read.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) 
        {
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            freeDice = _buf.getInt();
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            // Entries are appended to whatever openedCubes already holds, so reading twice into
            // one instance doubles the list; a count read as zero or negative skips the loop.
            short openedCubes_count = _buf.getShort();
            for(int i=0; i<openedCubes_count; i++)
            {
                Hotfix . HotfixCommon . Common_PuzzleCube openedCubes_tmp = new Hotfix . HotfixCommon . Common_PuzzleCube();
                // Each cube is preceded by its byte length. The sub-read is bounded to
                // start+length, and the position is then forced to that end, so bytes the cube
                // parser leaves unread are skipped and the next field stays aligned. For example,
                // with a start of 20 and a length of 6, the cube may read up to 26, and reading
                // resumes at 26 even if the cube stopped at 24.
                int t_openedCubesLength = _buf.getInt();
                int _openedCubesPos = _buf.getCurPos();
                openedCubes_tmp.ReadUnzipBuf(_buf, _openedCubesPos + t_openedCubesLength);
                _buf.setPosition(_openedCubesPos + t_openedCubesLength);
                openedCubes.Add(openedCubes_tmp);
            }
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            // Unlike the nested lists, each line box is read as a bare eight-byte long with no
            // length in front.
            short takenLineBoxes_count = _buf.getShort();
            for(int i=0; i<takenLineBoxes_count; i++)
            {
                long takenLineBoxes_tmp = 0;
                takenLineBoxes_tmp = _buf.getLong();
                takenLineBoxes.Add(takenLineBoxes_tmp);
            }
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            short buffList_count = _buf.getShort();
            for(int i=0; i<buffList_count; i++)
            {
                Hotfix . HotfixCommon . Puzzle_Buff buffList_tmp = new Hotfix . HotfixCommon . Puzzle_Buff();
                // Same length-bounded read and forced jump as for the cubes, keeping the following
                // treasure box count aligned.
                int t_buffListLength = _buf.getInt();
                int _buffListPos = _buf.getCurPos();
                buffList_tmp.ReadUnzipBuf(_buf, _buffListPos + t_buffListLength);
                _buf.setPosition(_buffListPos + t_buffListLength);
                buffList.Add(buffList_tmp);
            }
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            short treasureBoxes_count = _buf.getShort();
            for(int i=0; i<treasureBoxes_count; i++)
            {
                Hotfix . HotfixCommon . Puzzle_TreasureBox treasureBoxes_tmp = new Hotfix . HotfixCommon . Puzzle_TreasureBox();
                // Same length-bounded read as above, so the mapId that follows starts exactly
                // after the last box's declared length.
                int t_treasureBoxesLength = _buf.getInt();
                int _treasureBoxesPos = _buf.getCurPos();
                treasureBoxes_tmp.ReadUnzipBuf(_buf, _treasureBoxesPos + t_treasureBoxesLength);
                _buf.setPosition(_treasureBoxesPos + t_treasureBoxesLength);
                treasureBoxes.Add(treasureBoxes_tmp);
            }
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            mapId = _buf.getLong();
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            leftGainFreeChanceTimeMs = _buf.getLong();
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            // Any nonzero byte reads as true, not only the 1 that PutUnzipBuf writes.
            isMapClean = (_buf.get() != 0) ? true : false;
            
            if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
            isGainMapCleanReward = (_buf.get() != 0) ? true : false;
        }
        
        /// <summary>
        /// Writes the bare payload in the exact order ReadUnzipBuf expects. Each list count is cast
        /// to short, so a list must hold at most 32767 entries for its count to read back as
        /// written.
        /// </summary>
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) 
        {
            _buf.putInt(freeDice);
            _buf.putShort((short)openedCubes.Count);
            for(int i=0; i<openedCubes.Count; i++)
            {
                // This length prefix comes from the nested GetBufSize. It is only right if it
                // matches what the nested PutUnzipBuf writes, because the reader jumps by exactly
                // this many bytes.
                _buf.putInt(openedCubes[i].GetBufSize());
                openedCubes[i].PutUnzipBuf(_buf);
            }
            _buf.putShort((short)takenLineBoxes.Count);
            for(int i=0; i<takenLineBoxes.Count; i++)
            {
                _buf.putLong(takenLineBoxes[i]);
            }
            _buf.putShort((short)buffList.Count);
            for(int i=0; i<buffList.Count; i++)
            {
                _buf.putInt(buffList[i].GetBufSize());
                buffList[i].PutUnzipBuf(_buf);
            }
            _buf.putShort((short)treasureBoxes.Count);
            for(int i=0; i<treasureBoxes.Count; i++)
            {
                _buf.putInt(treasureBoxes[i].GetBufSize());
                treasureBoxes[i].PutUnzipBuf(_buf);
            }
            _buf.putLong(mapId);
            _buf.putLong(leftGainFreeChanceTimeMs);
            // Flags go out as exactly 1 or 0.
            _buf.put((byte)(isMapClean ? 1 : 0));
            _buf.put((byte)(isGainMapCleanReward ? 1 : 0));
        }
        
        public byte[] makeFullPackage()
        {
            // Allocates exactly GetBufSize()+2 bytes, so GetBufSize must agree with PutUnzipBuf
            // byte for byte.
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize()+2);
            _buf.put(204);
            _buf.put(101);
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        
        /// <summary>
        /// Writes the order bytes and the payload into the caller's buffer; a null buffer makes it
        /// return without writing anything.
        /// </summary>
        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if(_recBuf == null)
            {
                return;
            }
            _recBuf.put(204);
            _recBuf.put(101);
            PutUnzipBuf(_recBuf);
        }
        
        /// <summary>
        /// Produces the payload only, sized by GetBufSize, with no order bytes; this is the form
        /// readPackage takes back.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }
        
        /// <summary>
        /// Parses with no end bound. ReadUnzipBuf begins with freeDice, so bytes from
        /// makeFullPackage must have their two order bytes removed first.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf buf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
            ReadUnzipBuf(buf, -1);
        }
        /// <summary>
        /// Reads with no end bound, starting at the given buffer's current position, which must
        /// already be past any order bytes.
        /// </summary>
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
            // Each field appears as name:value in declaration order, inside braces.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("freeDice").Append(":").Append(freeDice.ToString()).Append(", ");
            sb.Append("openedCubes").Append(":").Append(openedCubes.ToString()).Append(", ");
            sb.Append("takenLineBoxes").Append(":").Append(takenLineBoxes.ToString()).Append(", ");
            sb.Append("buffList").Append(":").Append(buffList.ToString()).Append(", ");
            sb.Append("treasureBoxes").Append(":").Append(treasureBoxes.ToString()).Append(", ");
            sb.Append("mapId").Append(":").Append(mapId.ToString()).Append(", ");
            sb.Append("leftGainFreeChanceTimeMs").Append(":").Append(leftGainFreeChanceTimeMs.ToString()).Append(", ");
            sb.Append("isMapClean").Append(":").Append(isMapClean.ToString()).Append(", ");
            sb.Append("isGainMapCleanReward").Append(":").Append(isGainMapCleanReward.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
