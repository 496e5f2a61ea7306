/*
 * Converts game records to and from an ALProtocolBuf, writing and reading each record's fields in
 * one fixed order. The records cover puzzle crack logs and cubes, targets, food logs and rewards,
 * and fruit exchanges. In each type, PutUnzipBuf writes the fields in declaration order,
 * ReadUnzipBuf reads them back in the same order, and GetBufSize adds up the same fields, so all
 * three must change together. Nested records and list entries are written after an int length
 * prefix, which lets the reader limit each nested read and then jump to the recorded end.
 * makeFullPackage puts a two-byte header of main and sub order in front of the body, and both
 * bytes are zero in every type here; makePackage writes the body alone, and readPackage parses a
 * body with no end limit.
 */
using ALBasicProtocolPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;

namespace Hotfix.HotfixCommon
{
    /// <summary>
    /// Log entry for a puzzle crack: one nested Common_ItemInfo, a string and two enums that travel
    /// on the wire as ints.
    /// </summary>
    public class Common_PuzzleCrackLog : _IALProtocolStructure
    {
        private long cid = 0; /*cid*/
        private string cName = ""; /*玩家名称*/
        private Hotfix.HotfixEnum.EPuzzleMarqueeType marqueeType = Hotfix.HotfixEnum.EPuzzleMarqueeType.NONE; /*跑马灯类型*/
        /// <summary>
        /// gainItem starts as a new instance, so GetBufSize, PutUnzipBuf and ToString can call into
        /// it, unless the constructor or setGainItem later stores null.
        /// </summary>
        private Common.Common_ItemInfo gainItem = new Common.Common_ItemInfo(); /*物品*/
        private long serailId = 0; /*serailId*/
        private Hotfix.HotfixEnum.EPuzzleActivityType activityType = Hotfix.HotfixEnum.EPuzzleActivityType.NONE; /*活动类型*/
        public Common_PuzzleCrackLog() { }

        /// <summary>
        /// Keeps the given item reference as it is, so later changes to that object show up in this
        /// record.
        /// </summary>
        public Common_PuzzleCrackLog(long _cid, string _cName, Hotfix.HotfixEnum.EPuzzleMarqueeType _marqueeType, Common.Common_ItemInfo _gainItem, long _serailId, Hotfix.HotfixEnum.EPuzzleActivityType _activityType) { cid = _cid; cName = _cName; marqueeType = _marqueeType; gainItem = _gainItem; serailId = _serailId; activityType = _activityType; }

        /// <summary>
        /// Both order bytes are zero. They are used only as the header that makeFullPackage writes.
        /// </summary>
        public byte getMainOrder() { return 0; }
        public byte getSubOrder() { return 0; }

        public long getCid() { return cid; }
        public void setCid(long _cid) { this.cid = _cid; }

        public string getCName() { return cName; }
        public void setCName(string _cName) { this.cName = _cName; }

        public Hotfix.HotfixEnum.EPuzzleMarqueeType getMarqueeType() { return marqueeType; }
        public void setMarqueeType(Hotfix.HotfixEnum.EPuzzleMarqueeType _marqueeType) { this.marqueeType = _marqueeType; }

        public Common.Common_ItemInfo getGainItem() { return gainItem; }
        public void setGainItem(Common.Common_ItemInfo _gainItem) { this.gainItem = _gainItem; }

        public long getSerailId() { return serailId; }
        public void setSerailId(long _serailId) { this.serailId = _serailId; }

        public Hotfix.HotfixEnum.EPuzzleActivityType getActivityType() { return activityType; }
        public void setActivityType(Hotfix.HotfixEnum.EPuzzleActivityType _activityType) { this.activityType = _activityType; }

        /// <summary>
        /// Adds the field sizes in the order PutUnzipBuf writes them. The two enums count as ints,
        /// and the item counts as its int length prefix plus its own GetBufSize. The string term
        /// depends on the current cName, so take the size only after every setter has run.
        /// </summary>
        public int GetBufSize() { return ALProtocolCommon.__LENGTH_LONG + ALProtocolCommon.GetStringBufSize(cName) + ALProtocolCommon.__LENGTH_INT + ALProtocolCommon.__LENGTH_INT + gainItem.GetBufSize() + ALProtocolCommon.__LENGTH_LONG + ALProtocolCommon.__LENGTH_INT; }

        /// <summary>
        /// The extra 2 covers the main and sub order bytes that makeFullPackage writes before the
        /// body.
        /// </summary>
        public int GetFullPackBufSize() { return 2 + GetBufSize(); }
        /** 网络结构体展开 [無壓縮] */
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {

            // Before each field, the current position is checked against _finalPos. If a positive
            // limit has been reached, the read stops and the remaining fields keep their current
            // values, which lets a shorter encoding load. A zero or negative limit, such as the -1
            // that readPackage passes, reads every field.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            cid = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            // The string is read in whatever layout putString wrote in PutUnzipBuf, so the two
            // calls must stay paired.
            cName = _buf.getString();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            // The cast accepts any int, including values that match no named enum member.
            marqueeType = (Hotfix.HotfixEnum.EPuzzleMarqueeType)(_buf.getInt());

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            // The nested item follows its byte length. It is read with that end as its limit, and
            // then the position moves to the end no matter how much the item consumed. Example: a
            // length of 20 read at position 100 limits the item to 120 and leaves the position at
            // 120.
            int lenGainItem = _buf.getInt(); int posGainItem = _buf.getCurPos(); gainItem.ReadUnzipBuf(_buf, posGainItem + lenGainItem); _buf.setPosition(posGainItem + lenGainItem);

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            // This check is made after the position jump above, so a limit that ends exactly at
            // the item's end leaves serailId and activityType untouched.
            serailId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            activityType = (Hotfix.HotfixEnum.EPuzzleActivityType)(_buf.getInt());
        }

        /** 网络结构体打包 [無壓縮] */
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // Writes the fields in exactly the order ReadUnzipBuf reads them. Reordering either
            // side breaks every existing encoding.
            _buf.putLong(cid);
            _buf.putString(cName);
            _buf.putInt(((int)marqueeType));
            // This length must equal the number of bytes gainItem.PutUnzipBuf writes next, because
            // the reader jumps ahead by this value.
            _buf.putInt(gainItem.GetBufSize());
            gainItem.PutUnzipBuf(_buf);
            _buf.putLong(serailId);
            _buf.putInt(((int)activityType));
        }

        /** 整体协议打包, 最终数据需要接收返回数组 */
        public byte[] makeFullPackage()
        {
            // Allocates the body size plus the two header bytes, then writes main order, sub order
            // and the body, and returns what getBuf gives for that buffer.
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
            mBuf.put(getMainOrder());
            mBuf.put(getSubOrder());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 整体协议打包, 最终数据需要自己存储 */
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            // A null target buffer makes this call return without writing anything.
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            // Writes at the target's current position, so several records can be packed into one
            // caller-owned buffer one after another.
            PutUnzipBuf(_recBuf);
        }

        /** 网络结构体打包 [無壓縮] 最终数据需要接收返回数组 */
        public byte[] makePackage()
        {
            // Writes the body only, with no order header, so readPackage can parse the result
            // directly.
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(byte[] _buf)
        {
            // Wraps the array and reads with no end limit, so the array must start at the first
            // field and not at a header.
            ALProtocolBuf mBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(mBuf, -1);
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(ALProtocolBuf _buf)
        {
            // Reads from the buffer's current position and leaves it after the last field, so the
            // next record can be read from the same buffer.
            ReadUnzipBuf(_buf, -1);
        }

        /// <summary>
        /// Builds text such as {cid:1, cName:..., } with a trailing separator before the closing
        /// brace. The item is shown through its own ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder mRetBuf = new StringBuilder();
            mRetBuf.Append("{");
            mRetBuf.Append("cid").Append(":").Append(cid.ToString()).Append(", ");
            mRetBuf.Append("cName").Append(":").Append(cName.ToString()).Append(", ");
            mRetBuf.Append("marqueeType").Append(":").Append(marqueeType.ToString()).Append(", ");
            mRetBuf.Append("gainItem").Append(":").Append(gainItem.ToString()).Append(", ");
            mRetBuf.Append("serailId").Append(":").Append(serailId.ToString()).Append(", ");
            mRetBuf.Append("activityType").Append(":").Append(activityType.ToString()).Append(", ");
            mRetBuf.Append("}");
            return mRetBuf.ToString();
        }
    }
    /// <summary>
    /// Fixed-size record of a cube id and a crack count. It holds no strings or lists, so its size
    /// does not depend on the field values.
    /// </summary>
    public class Common_PuzzleCube : _IALProtocolStructure
    {
        private long cubeId = 0; /*魔方ID*/
        private int crackNum = 0; /*打开次数*/
        public Common_PuzzleCube() { }

        public Common_PuzzleCube(long _cubeId, int _crackNum) { cubeId = _cubeId; crackNum = _crackNum; }

        public byte getMainOrder() { return 0; }
        public byte getSubOrder() { return 0; }

        public long getCubeId() { return cubeId; }
        public void setCubeId(long _cubeId) { this.cubeId = _cubeId; }

        public int getCrackNum() { return crackNum; }
        public void setCrackNum(int _crackNum) { this.crackNum = _crackNum; }

        /// <summary>
        /// Constant size of one long plus one int, matching the two writes in PutUnzipBuf.
        /// </summary>
        public int GetBufSize() { return ALProtocolCommon.__LENGTH_LONG + ALProtocolCommon.__LENGTH_INT; }

        public int GetFullPackBufSize() { return 2 + GetBufSize(); }
        /** 网络结构体展开 [無壓縮] */
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {

            // If a positive limit is reached after cubeId, crackNum keeps its earlier value. With
            // -1, both fields are read.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            cubeId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            crackNum = _buf.getInt();
        }

        /** 网络结构体打包 [無壓縮] */
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(cubeId);
            _buf.putInt(crackNum);
        }

        /** 整体协议打包, 最终数据需要接收返回数组 */
        public byte[] makeFullPackage()
        {
            // The total is the fixed body plus 2 header bytes, the same as GetFullPackBufSize.
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
            mBuf.put(getMainOrder());
            mBuf.put(getSubOrder());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 整体协议打包, 最终数据需要自己存储 */
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            // Nothing is written for a null buffer.
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /** 网络结构体打包 [無壓縮] 最终数据需要接收返回数组 */
        public byte[] makePackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf mBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(mBuf, -1);
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder mRetBuf = new StringBuilder();
            mRetBuf.Append("{");
            mRetBuf.Append("cubeId").Append(":").Append(cubeId.ToString()).Append(", ");
            mRetBuf.Append("crackNum").Append(":").Append(crackNum.ToString()).Append(", ");
            mRetBuf.Append("}");
            return mRetBuf.ToString();
        }
    }
    /// <summary>
    /// Fixed-size record of four longs, all read and written in declaration order.
    /// </summary>
    public class Common_TargetInfo : _IALProtocolStructure
    {
        private long dbId = 0; /*角色Id*/
        private long refId = 0;
        private long positionId = 0;
        private long blood = 0;
        public Common_TargetInfo() { }

        public Common_TargetInfo(long _dbId, long _refId, long _positionId, long _blood) { dbId = _dbId; refId = _refId; positionId = _positionId; blood = _blood; }

        public byte getMainOrder() { return 0; }
        public byte getSubOrder() { return 0; }

        public long getDbId() { return dbId; }
        public void setDbId(long _dbId) { this.dbId = _dbId; }

        public long getRefId() { return refId; }
        public void setRefId(long _refId) { this.refId = _refId; }

        public long getPositionId() { return positionId; }
        public void setPositionId(long _positionId) { this.positionId = _positionId; }

        public long getBlood() { return blood; }
        public void setBlood(long _blood) { this.blood = _blood; }

        /// <summary>
        /// Four long lengths, one for each field, so the size is the same for every instance.
        /// </summary>
        public int GetBufSize() { return ALProtocolCommon.__LENGTH_LONG + ALProtocolCommon.__LENGTH_LONG + ALProtocolCommon.__LENGTH_LONG + ALProtocolCommon.__LENGTH_LONG; }

        public int GetFullPackBufSize() { return 2 + GetBufSize(); }
        /** 网络结构体展开 [無壓縮] */
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {

            // Any of these checks can end the read after a field and leave the later fields
            // unchanged. Example: a limit placed right after dbId and refId leaves positionId and
            // blood as they were.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            dbId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            refId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            positionId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            blood = _buf.getLong();
        }

        /** 网络结构体打包 [無壓縮] */
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The write order dbId, refId, positionId, blood must match the read order above.
            _buf.putLong(dbId);
            _buf.putLong(refId);
            _buf.putLong(positionId);
            _buf.putLong(blood);
        }

        /** 整体协议打包, 最终数据需要接收返回数组 */
        public byte[] makeFullPackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
            mBuf.put(getMainOrder());
            mBuf.put(getSubOrder());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 整体协议打包, 最终数据需要自己存储 */
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /** 网络结构体打包 [無壓縮] 最终数据需要接收返回数组 */
        public byte[] makePackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf mBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(mBuf, -1);
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder mRetBuf = new StringBuilder();
            mRetBuf.Append("{");
            mRetBuf.Append("dbId").Append(":").Append(dbId.ToString()).Append(", ");
            mRetBuf.Append("refId").Append(":").Append(refId.ToString()).Append(", ");
            mRetBuf.Append("positionId").Append(":").Append(positionId.ToString()).Append(", ");
            mRetBuf.Append("blood").Append(":").Append(blood.ToString()).Append(", ");
            mRetBuf.Append("}");
            return mRetBuf.ToString();
        }
    }
    /// <summary>
    /// Two-long record that pairs a ref id with a position id. It has the same layout rules as
    /// Common_TargetInfo, but only two fields.
    /// </summary>
    public class Common_TargetRefreshInfo : _IALProtocolStructure
    {
        private long refId = 0; /*refId*/
        private long positionId = 0; /*目标出现位置*/
        public Common_TargetRefreshInfo() { }

        public Common_TargetRefreshInfo(long _refId, long _positionId) { refId = _refId; positionId = _positionId; }

        public byte getMainOrder() { return 0; }
        public byte getSubOrder() { return 0; }

        public long getRefId() { return refId; }
        public void setRefId(long _refId) { this.refId = _refId; }

        public long getPositionId() { return positionId; }
        public void setPositionId(long _positionId) { this.positionId = _positionId; }

        /// <summary>
        /// Two long lengths. The size does not change with the values.
        /// </summary>
        public int GetBufSize() { return ALProtocolCommon.__LENGTH_LONG + ALProtocolCommon.__LENGTH_LONG; }

        public int GetFullPackBufSize() { return 2 + GetBufSize(); }
        /** 网络结构体展开 [無壓縮] */
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {

            // With a positive limit reached after refId, positionId keeps its earlier value.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            refId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            positionId = _buf.getLong();
        }

        /** 网络结构体打包 [無壓縮] */
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(refId);
            _buf.putLong(positionId);
        }

        /** 整体协议打包, 最终数据需要接收返回数组 */
        public byte[] makeFullPackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
            mBuf.put(getMainOrder());
            mBuf.put(getSubOrder());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 整体协议打包, 最终数据需要自己存储 */
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /** 网络结构体打包 [無壓縮] 最终数据需要接收返回数组 */
        public byte[] makePackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf mBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(mBuf, -1);
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder mRetBuf = new StringBuilder();
            mRetBuf.Append("{");
            mRetBuf.Append("refId").Append(":").Append(refId.ToString()).Append(", ");
            mRetBuf.Append("positionId").Append(":").Append(positionId.ToString()).Append(", ");
            mRetBuf.Append("}");
            return mRetBuf.ToString();
        }
    }
    /// <summary>
    /// Food log record: a long, one string and then four ints, in that order on the wire.
    /// </summary>
    public class Food_Log : _IALProtocolStructure
    {
        private long cid = 0; /*拥有者cid*/
        private string playerName = ""; /*角色名*/
        private int addTimeSec = 0; /*增加时间*/
        private int foodId = 0; /*食物id*/
        private int foodNum = 0; /*食物种类*/
        private int logType = 0; /*食物的日志类型*/
        public Food_Log() { }

        public Food_Log(long _cid, string _playerName, int _addTimeSec, int _foodId, int _foodNum, int _logType) { cid = _cid; playerName = _playerName; addTimeSec = _addTimeSec; foodId = _foodId; foodNum = _foodNum; logType = _logType; }

        public byte getMainOrder() { return 0; }
        public byte getSubOrder() { return 0; }

        public long getCid() { return cid; }
        public void setCid(long _cid) { this.cid = _cid; }

        public string getPlayerName() { return playerName; }
        public void setPlayerName(string _playerName) { this.playerName = _playerName; }

        public int getAddTimeSec() { return addTimeSec; }
        public void setAddTimeSec(int _addTimeSec) { this.addTimeSec = _addTimeSec; }

        public int getFoodId() { return foodId; }
        public void setFoodId(int _foodId) { this.foodId = _foodId; }

        public int getFoodNum() { return foodNum; }
        public void setFoodNum(int _foodNum) { this.foodNum = _foodNum; }

        public int getLogType() { return logType; }
        public void setLogType(int _logType) { this.logType = _logType; }

        /// <summary>
        /// The only term that varies is the string size of playerName, so the total changes with
        /// the name. The other terms are one long and four ints.
        /// </summary>
        public int GetBufSize() { return ALProtocolCommon.__LENGTH_LONG + ALProtocolCommon.GetStringBufSize(playerName) + ALProtocolCommon.__LENGTH_INT + ALProtocolCommon.__LENGTH_INT + ALProtocolCommon.__LENGTH_INT + ALProtocolCommon.__LENGTH_INT; }

        public int GetFullPackBufSize() { return 2 + GetBufSize(); }
        /** 网络结构体展开 [無壓縮] */
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {

            // Each check lets a limited read stop after any field, with later fields keeping their
            // earlier values.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            cid = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            // playerName comes second on the wire, so every int after it sits at an offset that
            // depends on the name.
            playerName = _buf.getString();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            addTimeSec = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            foodId = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            foodNum = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            logType = _buf.getInt();
        }

        /** 网络结构体打包 [無壓縮] */
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The write order must match ReadUnzipBuf and the terms of GetBufSize.
            _buf.putLong(cid);
            _buf.putString(playerName);
            _buf.putInt(addTimeSec);
            _buf.putInt(foodId);
            _buf.putInt(foodNum);
            _buf.putInt(logType);
        }

        /** 整体协议打包, 最终数据需要接收返回数组 */
        public byte[] makeFullPackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
            mBuf.put(getMainOrder());
            mBuf.put(getSubOrder());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 整体协议打包, 最终数据需要自己存储 */
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /** 网络结构体打包 [無壓縮] 最终数据需要接收返回数组 */
        public byte[] makePackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf mBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(mBuf, -1);
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder mRetBuf = new StringBuilder();
            mRetBuf.Append("{");
            mRetBuf.Append("cid").Append(":").Append(cid.ToString()).Append(", ");
            mRetBuf.Append("playerName").Append(":").Append(playerName.ToString()).Append(", ");
            mRetBuf.Append("addTimeSec").Append(":").Append(addTimeSec.ToString()).Append(", ");
            mRetBuf.Append("foodId").Append(":").Append(foodId.ToString()).Append(", ");
            mRetBuf.Append("foodNum").Append(":").Append(foodNum.ToString()).Append(", ");
            mRetBuf.Append("logType").Append(":").Append(logType.ToString()).Append(", ");
            mRetBuf.Append("}");
            return mRetBuf.ToString();
        }
    }
    /// <summary>
    /// Record made of an int followed by a counted list of Common_ItemInfo entries.
    /// </summary>
    public class Food_RewardItem : _IALProtocolStructure
    {
        private int num = 0; /*概率总和*/
        /// <summary>
        /// Starts as an empty list. Both addItemList and ReadUnzipBuf append to it, so reading into
        /// an instance that already has entries keeps those entries ahead of the newly read ones.
        /// </summary>
        private List<Common.Common_ItemInfo> itemList = new List<Common.Common_ItemInfo>(); /*物品列表*/
        public Food_RewardItem() { }

        /// <summary>
        /// Stores the caller's list reference, so that list and this record share their entries.
        /// </summary>
        public Food_RewardItem(int _num, List<Common.Common_ItemInfo> _itemList) { num = _num; itemList = _itemList; }

        public byte getMainOrder() { return 0; }
        public byte getSubOrder() { return 0; }

        public int getNum() { return num; }
        public void setNum(int _num) { this.num = _num; }

        public List<Common.Common_ItemInfo> getItemList() { return itemList; }
        public void addItemList(Common.Common_ItemInfo _itemList) { itemList.Add(_itemList); }

        /// <summary>
        /// Counts an int for num and a short for the list count. Each entry adds an int length
        /// prefix plus the size of a newly constructed Common_ItemInfo. With three entries this is
        /// INT + SHORT + 3 × (INT + default item size).
        /// </summary>
        public int GetBufSize() { return ALProtocolCommon.__LENGTH_INT + (ALProtocolCommon.__LENGTH_SHORT + itemList.Count * (ALProtocolCommon.__LENGTH_INT + new Common.Common_ItemInfo().GetBufSize())); }

        public int GetFullPackBufSize() { return 2 + GetBufSize(); }
        /** 网络结构体展开 [無壓縮] */
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            num = _buf.getInt();

            // The list gets a single limit check before its count. Inside the loop, entries are
            // not checked against _finalPos; each one is limited only by its own length prefix.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            {
                // If this count is zero or negative, the loop adds no entries.
                short count = _buf.getShort();
                for (int i = 0; i < count; i++)
                {
                    Common.Common_ItemInfo vItemList; vItemList = new Common.Common_ItemInfo();
                    // Same length-prefixed pattern as a single nested item: read up to position
                    // plus length, then set the position there.
                    int lenItemList = _buf.getInt(); int posItemList = _buf.getCurPos(); vItemList.ReadUnzipBuf(_buf, posItemList + lenItemList); _buf.setPosition(posItemList + lenItemList);
                    itemList.Add(vItemList);
                };
            }
        }

        /** 网络结构体打包 [無壓縮] */
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(num);
            // The count is narrowed to a short, so the list must hold at most 32767 entries for
            // the reader to see the right count.
            _buf.putShort((short)(itemList.Count));
            for (int i = 0; i < itemList.Count; i++)
            {
                // Each entry's own size is written ahead of it, so the reader can jump to its end.
                _buf.putInt(itemList[i].GetBufSize());
                itemList[i].PutUnzipBuf(_buf);
            };
        }

        /** 整体协议打包, 最终数据需要接收返回数组 */
        public byte[] makeFullPackage()
        {
            // The header adds 2 bytes to the list-dependent body size.
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
            mBuf.put(getMainOrder());
            mBuf.put(getSubOrder());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 整体协议打包, 最终数据需要自己存储 */
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /** 网络结构体打包 [無壓縮] 最终数据需要接收返回数组 */
        public byte[] makePackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf mBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(mBuf, -1);
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder mRetBuf = new StringBuilder();
            mRetBuf.Append("{");
            mRetBuf.Append("num").Append(":").Append(num.ToString()).Append(", ");
            // itemList goes through List's own ToString, which gives the list's type name rather
            // than its entries.
            mRetBuf.Append("itemList").Append(":").Append(itemList.ToString()).Append(", ");
            mRetBuf.Append("}");
            return mRetBuf.ToString();
        }
    }
    /// <summary>
    /// Exchange entry made of an id, a counted list of Fruit_Num costs, and an exchange count that
    /// comes after the list on the wire.
    /// </summary>
    public class Fruit_ExchangePlate : _IALProtocolStructure
    {
        private int id = 0; /*兑换id*/
        /// <summary>
        /// Starts as an empty list. ReadUnzipBuf and addNeedFruits append to it and never clear it.
        /// </summary>
        private List<Fruit_Num> needFruits = new List<Fruit_Num>(); /*所需果实*/
        private int exchangeCount = 0; /*兑换次数*/
        public Fruit_ExchangePlate() { }

        public Fruit_ExchangePlate(int _id, List<Fruit_Num> _needFruits, int _exchangeCount) { id = _id; needFruits = _needFruits; exchangeCount = _exchangeCount; }

        public byte getMainOrder() { return 0; }
        public byte getSubOrder() { return 0; }

        public int getId() { return id; }
        public void setId(int _id) { this.id = _id; }

        public List<Fruit_Num> getNeedFruits() { return needFruits; }
        public void addNeedFruits(Fruit_Num _needFruits) { needFruits.Add(_needFruits); }

        public int getExchangeCount() { return exchangeCount; }
        public void setExchangeCount(int _exchangeCount) { this.exchangeCount = _exchangeCount; }

        /// <summary>
        /// Adds the id, the list block and exchangeCount. The list block is a short count plus, for
        /// each entry, an int prefix and a Fruit_Num size. Fruit_Num is two ints, so two needed
        /// fruits give INT + SHORT + 2 × (INT + 2 × INT) + INT.
        /// </summary>
        public int GetBufSize() { return ALProtocolCommon.__LENGTH_INT + (ALProtocolCommon.__LENGTH_SHORT + needFruits.Count * (ALProtocolCommon.__LENGTH_INT + new Fruit_Num().GetBufSize())) + ALProtocolCommon.__LENGTH_INT; }

        public int GetFullPackBufSize() { return 2 + GetBufSize(); }
        /** 网络结构体展开 [無壓縮] */
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            id = _buf.getInt();

            // This check comes before the whole list. Once the count is read, every entry is read,
            // each within the limit set by its own length prefix.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            {
                short count = _buf.getShort();
                for (int i = 0; i < count; i++)
                {
                    Fruit_Num vNeedFruits; vNeedFruits = new Fruit_Num();
                    // The position moves to the end recorded for each entry, so an entry written
                    // longer than Fruit_Num reads does not shift the following entries.
                    int lenNeedFruits = _buf.getInt(); int posNeedFruits = _buf.getCurPos(); vNeedFruits.ReadUnzipBuf(_buf, posNeedFruits + lenNeedFruits); _buf.setPosition(posNeedFruits + lenNeedFruits);
                    needFruits.Add(vNeedFruits);
                };
            }

            // exchangeCount is read only if the limit has not been reached after the list, so an
            // encoding that ends with the list leaves it unchanged.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            exchangeCount = _buf.getInt();
        }

        /** 网络结构体打包 [無壓縮] */
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(id);
            // The count is narrowed to a short. A negative value on the read side yields an empty
            // list.
            _buf.putShort((short)(needFruits.Count));
            for (int i = 0; i < needFruits.Count; i++)
            {
                _buf.putInt(needFruits[i].GetBufSize());
                needFruits[i].PutUnzipBuf(_buf);
            };
            // Written after the list to match the read order. Moving it ahead of the list would
            // mean changing both sides.
            _buf.putInt(exchangeCount);
        }

        /** 整体协议打包, 最终数据需要接收返回数组 */
        public byte[] makeFullPackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
            mBuf.put(getMainOrder());
            mBuf.put(getSubOrder());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 整体协议打包, 最终数据需要自己存储 */
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /** 网络结构体打包 [無壓縮] 最终数据需要接收返回数组 */
        public byte[] makePackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf mBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(mBuf, -1);
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder mRetBuf = new StringBuilder();
            mRetBuf.Append("{");
            mRetBuf.Append("id").Append(":").Append(id.ToString()).Append(", ");
            // needFruits is shown through List's own ToString, which gives the type name rather
            // than the fruit entries.
            mRetBuf.Append("needFruits").Append(":").Append(needFruits.ToString()).Append(", ");
            mRetBuf.Append("exchangeCount").Append(":").Append(exchangeCount.ToString()).Append(", ");
            mRetBuf.Append("}");
            return mRetBuf.ToString();
        }
    }
    /// <summary>
    /// Pair of a fruit id and a quantity, with a fixed size of two ints. Fruit_ExchangePlate uses
    /// it as the entry type of its list.
    /// </summary>
    public class Fruit_Num : _IALProtocolStructure
    {
        private int fruitId = 0; /*水果Id*/
        private int num = 0; /*数量*/
        public Fruit_Num() { }

        public Fruit_Num(int _fruitId, int _num) { fruitId = _fruitId; num = _num; }

        public byte getMainOrder() { return 0; }
        public byte getSubOrder() { return 0; }

        public int getFruitId() { return fruitId; }
        public void setFruitId(int _fruitId) { this.fruitId = _fruitId; }

        public int getNum() { return num; }
        public void setNum(int _num) { this.num = _num; }

        /// <summary>
        /// Two int lengths. Fruit_ExchangePlate uses this fixed size for every list entry.
        /// </summary>
        public int GetBufSize() { return ALProtocolCommon.__LENGTH_INT + ALProtocolCommon.__LENGTH_INT; }

        public int GetFullPackBufSize() { return 2 + GetBufSize(); }
        /** 网络结构体展开 [無壓縮] */
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {

            // With a positive limit, such as the one Fruit_ExchangePlate passes from a length
            // prefix, a limit reached after fruitId leaves num unchanged.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            fruitId = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            num = _buf.getInt();
        }

        /** 网络结构体打包 [無壓縮] */
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // fruitId is written before num, matching the read order.
            _buf.putInt(fruitId);
            _buf.putInt(num);
        }

        /** 整体协议打包, 最终数据需要接收返回数组 */
        public byte[] makeFullPackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
            mBuf.put(getMainOrder());
            mBuf.put(getSubOrder());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 整体协议打包, 最终数据需要自己存储 */
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /** 网络结构体打包 [無壓縮] 最终数据需要接收返回数组 */
        public byte[] makePackage()
        {
            ALProtocolBuf mBuf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(mBuf);
            return mBuf.getBuf();
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(byte[] _buf)
        {
            // The array must hold the body alone, starting at fruitId.
            ALProtocolBuf mBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(mBuf, -1);
        }

        /** 网络结构体展开 [無壓縮] */
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        /// <summary>
        /// Gives text such as {fruitId:3, num:5, } with a trailing separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder mRetBuf = new StringBuilder();
            mRetBuf.Append("{");
            mRetBuf.Append("fruitId").Append(":").Append(fruitId.ToString()).Append(", ");
            mRetBuf.Append("num").Append(":").Append(num.ToString()).Append(", ");
            mRetBuf.Append("}");
            return mRetBuf.ToString();
        }
    }
}
