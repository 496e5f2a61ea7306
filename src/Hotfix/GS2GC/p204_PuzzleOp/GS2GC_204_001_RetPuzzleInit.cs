/*
 * Holds the puzzle-init reply and converts it to and from the binary layout that ALProtocolBuf
 * reads and writes. PutUnzipBuf writes a fixed sequence: two ints, five count-prefixed lists, two
 * longs and two flag bytes. ReadUnzipBuf reads them back in exactly that order, so the two methods
 * must always be changed together. GetBufSize sizes the body before anything is allocated.
 * makeFullPackage puts the 204/1 order bytes in front, makePackage writes the body alone, and
 * readPackage parses a body that starts at its first field. List elements that are objects each
 * carry an int length, so the reader can bound each one and skip past it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p204_PuzzleOp
{
    /// <summary>
    /// 初始化华容道返回
    /// </summary>
    public class GS2GC_204_001_RetPuzzleInit : _IALProtocolStructure
    {
        private Int32 freeDice;
        private Int32 vipScore;
        /// <summary>
        /// On the wire, each cube is written as an int length prefix followed by the cube's own
        /// body.
        /// </summary>
        private List<Common_PuzzleCube> openedCubes;
        /// <summary>
        /// Written as plain 8-byte values with no length prefix for each item.
        /// </summary>
        private List<Int64> takenLineBoxes;
        private List<Puzzle_Buff> buffList;
        private List<Puzzle_TreasureBox> treasureBoxes;
        private List<Puzzle_PlayerInfo> receivedBoxHelpSeeker;
        private Int64 mapId;
        private Int64 leftGainFreeChanceTimeMs;
        /// <summary>
        /// Sent as a single byte, 1 for true and 0 for false, and the reader treats any nonzero
        /// byte as true.
        /// </summary>
        private Boolean isMapClean;
        private Boolean isGainMapCleanReward;

        /// <summary>
        /// Starts every list empty rather than null, so the add methods, GetBufSize and PutUnzipBuf
        /// all work on a fresh instance without checks.
        /// </summary>
        public GS2GC_204_001_RetPuzzleInit()
        {
            this.freeDice = (Int32)0;
            this.vipScore = (Int32)0;
            this.openedCubes = new List<Common_PuzzleCube>();
            this.takenLineBoxes = new List<Int64>();
            this.buffList = new List<Puzzle_Buff>();
            this.treasureBoxes = new List<Puzzle_TreasureBox>();
            this.receivedBoxHelpSeeker = new List<Puzzle_PlayerInfo>();
            this.mapId = (Int64)0L;
            this.leftGainFreeChanceTimeMs = (Int64)0L;
            this.isMapClean = false;
            this.isGainMapCleanReward = false;
        }

        /// <summary>
        /// The given lists are stored by reference and not copied. A null list here makes
        /// GetBufSize and PutUnzipBuf throw when they read its Count.
        /// </summary>
        public GS2GC_204_001_RetPuzzleInit(Int32 _freeDice, Int32 _vipScore, List<Common_PuzzleCube> _openedCubes, List<Int64> _takenLineBoxes, List<Puzzle_Buff> _buffList, List<Puzzle_TreasureBox> _treasureBoxes, List<Puzzle_PlayerInfo> _receivedBoxHelpSeeker, Int64 _mapId, Int64 _leftGainFreeChanceTimeMs, Boolean _isMapClean, Boolean _isGainMapCleanReward)
        {
            this.freeDice = _freeDice;
            this.vipScore = _vipScore;
            this.openedCubes = _openedCubes;
            this.takenLineBoxes = _takenLineBoxes;
            this.buffList = _buffList;
            this.treasureBoxes = _treasureBoxes;
            this.receivedBoxHelpSeeker = _receivedBoxHelpSeeker;
            this.mapId = _mapId;
            this.leftGainFreeChanceTimeMs = _leftGainFreeChanceTimeMs;
            this.isMapClean = _isMapClean;
            this.isGainMapCleanReward = _isGainMapCleanReward;
        }

        /// <summary>
        /// Main and sub order identify this message, and they must match the bytes that both
        /// makeFullPackage overloads write.
        /// </summary>
        public byte getMainOrder()
        {
            return (byte)204;
        }

        public byte getSubOrder()
        {
            return (byte)1;
        }

        public Int32 getFreeDice()
        {
            return this.freeDice;
        }

        public void setFreeDice(Int32 _freeDice)
        {
            this.freeDice = _freeDice;
        }

        public Int32 getVipScore()
        {
            return this.vipScore;
        }

        public void setVipScore(Int32 _vipScore)
        {
            this.vipScore = _vipScore;
        }

        /// <summary>
        /// Returns the live list, so any change the caller makes alters what is written later.
        /// </summary>
        public List<Common_PuzzleCube> getOpenedCubes()
        {
            return this.openedCubes;
        }

        public void addOpenedCubes(Common_PuzzleCube _openedCubes)
        {
            openedCubes.Add(_openedCubes);
        }

        public List<Int64> getTakenLineBoxes()
        {
            return this.takenLineBoxes;
        }

        public void addTakenLineBoxes(Int64 _takenLineBoxes)
        {
            takenLineBoxes.Add(_takenLineBoxes);
        }

        public List<Puzzle_Buff> getBuffList()
        {
            return this.buffList;
        }

        public void addBuffList(Puzzle_Buff _buffList)
        {
            buffList.Add(_buffList);
        }

        public List<Puzzle_TreasureBox> getTreasureBoxes()
        {
            return this.treasureBoxes;
        }

        public void addTreasureBoxes(Puzzle_TreasureBox _treasureBoxes)
        {
            treasureBoxes.Add(_treasureBoxes);
        }

        public List<Puzzle_PlayerInfo> getReceivedBoxHelpSeeker()
        {
            return this.receivedBoxHelpSeeker;
        }

        public void addReceivedBoxHelpSeeker(Puzzle_PlayerInfo _receivedBoxHelpSeeker)
        {
            receivedBoxHelpSeeker.Add(_receivedBoxHelpSeeker);
        }

        public Int64 getMapId()
        {
            return this.mapId;
        }

        public void setMapId(Int64 _mapId)
        {
            this.mapId = _mapId;
        }

        public Int64 getLeftGainFreeChanceTimeMs()
        {
            return this.leftGainFreeChanceTimeMs;
        }

        public void setLeftGainFreeChanceTimeMs(Int64 _leftGainFreeChanceTimeMs)
        {
            this.leftGainFreeChanceTimeMs = _leftGainFreeChanceTimeMs;
        }

        public Boolean getIsMapClean()
        {
            return this.isMapClean;
        }

        public void setIsMapClean(Boolean _isMapClean)
        {
            this.isMapClean = _isMapClean;
        }

        public Boolean getIsGainMapCleanReward()
        {
            return this.isGainMapCleanReward;
        }

        public void setIsGainMapCleanReward(Boolean _isGainMapCleanReward)
        {
            this.isGainMapCleanReward = _isGainMapCleanReward;
        }

        public int GetBufSize()
        {
            // Body size in bytes, not counting the two order bytes. With every list empty it is
            // 4+4+2+2+2+2+2+8+8+1+1 = 36, and two takenLineBoxes entries raise it to 52.
            int retSize = 0;
            retSize += 4;
            retSize += 4;
            retSize += 2;
            for (int i = 0; i < this.openedCubes.Count; i++)
            {
                retSize += (16);
            }
            retSize += 2;
            for (int i = 0; i < this.takenLineBoxes.Count; i++)
            {
                retSize += 8;
            }
            retSize += 2;
            for (int i = 0; i < this.buffList.Count; i++)
            {
                // BitConverter.GetBytes of an Int32 always has length 4. This line therefore adds
                // the 4-byte length prefix that PutUnzipBuf writes before each element, so a buff
                // whose body is 10 bytes costs 14.
                retSize += (BitConverter.GetBytes(this.buffList[i].GetBufSize()).Length);
                retSize += this.buffList[i].GetBufSize();
            }
            retSize += 2;
            for (int i = 0; i < this.treasureBoxes.Count; i++)
            {
                retSize += (BitConverter.GetBytes(this.treasureBoxes[i].GetBufSize()).Length);
                retSize += this.treasureBoxes[i].GetBufSize();
            }
            retSize += 2;
            for (int i = 0; i < this.receivedBoxHelpSeeker.Count; i++)
            {
                retSize += (BitConverter.GetBytes(this.receivedBoxHelpSeeker[i].GetBufSize()).Length);
                retSize += this.receivedBoxHelpSeeker[i].GetBufSize();
            }
            retSize += 8;
            retSize += 8;
            retSize += 1;
            retSize += 1;
            return retSize;
        }

        /// <summary>
        /// Adds the two order bytes, matching the allocation made in makeFullPackage.
        /// </summary>
        public int GetFullPackBufSize()
        {
            int retSize = 0;
            retSize += 2;
            retSize += GetBufSize();
            return retSize;
        }

        /// <summary>
        /// When _finalPos is positive, reading stops as soon as the cursor reaches it, so trailing
        /// fields absent from a shorter body keep their current values. readPackage passes -1,
        /// which switches every such check off.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            //解出基本数据
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            freeDice = _buf.getInt();
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            vipScore = _buf.getInt();
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            // Elements are appended to whatever the list already holds, so reading into a reused
            // instance keeps the entries from before.
            Int16 openedCubesLen = _buf.getShort();
            for (int i = 0; i < openedCubesLen; i++)
            {
                Common_PuzzleCube _openedCubes = new Common_PuzzleCube();
                Int32 _openedCubes_lenght = _buf.getInt();
                // The element's end comes from its length prefix. For example, with the cursor at
                // 44 after reading the prefix and a prefix of 16, the element ends at 60.
                Int32 _openedCubes_finalPos = _buf.getCurPos() + _openedCubes_lenght;
                _openedCubes.ReadUnzipBuf(_buf, _openedCubes_finalPos);
                // Moving to the computed end skips any bytes the element did not consume. This
                // keeps the next element aligned even when an element's body is longer than the
                // fields it reads.
                _buf.setPosition(_openedCubes_finalPos);
                openedCubes.Add(_openedCubes);
            }
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            // Longs carry no prefix for each item, so each takes exactly 8 bytes.
            Int16 takenLineBoxesLen = _buf.getShort();
            for (int i = 0; i < takenLineBoxesLen; i++)
            {
                Int64 _takenLineBoxes = 0;
                _takenLineBoxes = _buf.getLong();
                takenLineBoxes.Add(_takenLineBoxes);
            }
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            Int16 buffListLen = _buf.getShort();
            for (int i = 0; i < buffListLen; i++)
            {
                Puzzle_Buff _buffList = new Puzzle_Buff();
                Int32 _buffList_lenght = _buf.getInt();
                Int32 _buffList_finalPos = _buf.getCurPos() + _buffList_lenght;
                _buffList.ReadUnzipBuf(_buf, _buffList_finalPos);
                _buf.setPosition(_buffList_finalPos);
                buffList.Add(_buffList);
            }
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            Int16 treasureBoxesLen = _buf.getShort();
            for (int i = 0; i < treasureBoxesLen; i++)
            {
                Puzzle_TreasureBox _treasureBoxes = new Puzzle_TreasureBox();
                Int32 _treasureBoxes_lenght = _buf.getInt();
                Int32 _treasureBoxes_finalPos = _buf.getCurPos() + _treasureBoxes_lenght;
                _treasureBoxes.ReadUnzipBuf(_buf, _treasureBoxes_finalPos);
                _buf.setPosition(_treasureBoxes_finalPos);
                treasureBoxes.Add(_treasureBoxes);
            }
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            Int16 receivedBoxHelpSeekerLen = _buf.getShort();
            for (int i = 0; i < receivedBoxHelpSeekerLen; i++)
            {
                Puzzle_PlayerInfo _receivedBoxHelpSeeker = new Puzzle_PlayerInfo();
                Int32 _receivedBoxHelpSeeker_lenght = _buf.getInt();
                Int32 _receivedBoxHelpSeeker_finalPos = _buf.getCurPos() + _receivedBoxHelpSeeker_lenght;
                _receivedBoxHelpSeeker.ReadUnzipBuf(_buf, _receivedBoxHelpSeeker_finalPos);
                _buf.setPosition(_receivedBoxHelpSeeker_finalPos);
                receivedBoxHelpSeeker.Add(_receivedBoxHelpSeeker);
            }
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            mapId = _buf.getLong();
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            leftGainFreeChanceTimeMs = _buf.getLong();
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            // Any nonzero byte reads as true.
            isMapClean = (_buf.get() != 0);
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            isGainMapCleanReward = (_buf.get() != 0);
        }

        /// <summary>
        /// Writes the body in the same order that ReadUnzipBuf reads it. The callers here allocate
        /// GetBufSize bytes for it, so sizes and writes must stay in step.
        /// </summary>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(freeDice);
            _buf.putInt(vipScore);
            // Counts are written as Int16. A count above 32767 wraps in the cast (40000 becomes
            // -25536), and the reader's loop then runs zero times.
            _buf.putShort((Int16)openedCubes.Count);
            for (int i = 0; i < openedCubes.Count; i++)
            {
                // Each element's own size is written first so the reader can bound it and skip
                // past it.
                _buf.putInt(openedCubes[i].GetBufSize());
                openedCubes[i].PutUnzipBuf(_buf);
            }
            _buf.putShort((Int16)takenLineBoxes.Count);
            for (int i = 0; i < takenLineBoxes.Count; i++)
            {
                _buf.putLong(takenLineBoxes[i]);
            }
            _buf.putShort((Int16)buffList.Count);
            for (int i = 0; i < buffList.Count; i++)
            {
                _buf.putInt(buffList[i].GetBufSize());
                buffList[i].PutUnzipBuf(_buf);
            }
            _buf.putShort((Int16)treasureBoxes.Count);
            for (int i = 0; i < treasureBoxes.Count; i++)
            {
                _buf.putInt(treasureBoxes[i].GetBufSize());
                treasureBoxes[i].PutUnzipBuf(_buf);
            }
            _buf.putShort((Int16)receivedBoxHelpSeeker.Count);
            for (int i = 0; i < receivedBoxHelpSeeker.Count; i++)
            {
                _buf.putInt(receivedBoxHelpSeeker[i].GetBufSize());
                receivedBoxHelpSeeker[i].PutUnzipBuf(_buf);
            }
            _buf.putLong(mapId);
            _buf.putLong(leftGainFreeChanceTimeMs);
            _buf.put(isMapClean == true ? (Byte)1 : (Byte)0);
            _buf.put(isGainMapCleanReward == true ? (Byte)1 : (Byte)0);
        }

        /// <summary>
        /// Allocates the body plus two bytes, writes 204 and then 1, then the body.
        /// </summary>
        public byte[] makeFullPackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)204);
            _buf.put((byte)1);
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Does nothing when the buffer is null. Otherwise it writes the order bytes and the body
        /// into the caller's buffer.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put((byte)204);
            _recBuf.put((byte)1);
            PutUnzipBuf(_recBuf);
        }

        /// <summary>
        /// Writes the body only, with no order bytes, which is the form readPackage expects.
        /// </summary>
        public byte[] makePackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Parses from the first byte with bound checks off, so any order bytes must already have
        /// been removed.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf alpBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(alpBuf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append("{");
            str.Append("freeDice").Append(":").Append(this.freeDice.ToString()).Append(", ");
            str.Append("vipScore").Append(":").Append(this.vipScore.ToString()).Append(", ");
            str.Append("openedCubes").Append(":").Append(this.openedCubes.ToString()).Append(", ");
            str.Append("takenLineBoxes").Append(":").Append(this.takenLineBoxes.ToString()).Append(", ");
            str.Append("buffList").Append(":").Append(this.buffList.ToString()).Append(", ");
            str.Append("treasureBoxes").Append(":").Append(this.treasureBoxes.ToString()).Append(", ");
            str.Append("receivedBoxHelpSeeker").Append(":").Append(this.receivedBoxHelpSeeker.ToString()).Append(", ");
            str.Append("mapId").Append(":").Append(this.mapId.ToString()).Append(", ");
            str.Append("leftGainFreeChanceTimeMs").Append(":").Append(this.leftGainFreeChanceTimeMs.ToString()).Append(", ");
            str.Append("isMapClean").Append(":").Append(this.isMapClean.ToString()).Append(", ");
            str.Append("isGainMapCleanReward").Append(":").Append(this.isGainMapCleanReward.ToString()).Append(", ");
            str.Append("}");
            return str.ToString();
        }
    }
}
