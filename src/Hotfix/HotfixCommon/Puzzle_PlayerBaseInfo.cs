/*
 * Holds one player's summary fields (id, level, name, icons, VIP level, power, alliance name and
 * flag) and moves them to and from an ALProtocolBuf in a fixed field order. PutUnzipBuf writes the
 * fields in declaration order, and ReadUnzipBuf reads them back in that same order. GetBufSize
 * predicts how many bytes the write takes, so the make methods can allocate the buffer.
 * makeFullPackage puts two order bytes in front of the body, makePackage writes the body alone,
 * and readPackage reads a body with no end bound. Other structures here embed it behind a 4-byte
 * length prefix taken from GetBufSize.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.HotfixCommon
{
    public class Puzzle_PlayerBaseInfo : ALBasicProtocolPack._IALProtocolStructure
    {
        private long cid;
        private int level;
        private string name;
        private long icon;
        private long iconBak;
        private int vipLvl;
        private long nationPower;
        private string allianceName;
        private long allianceFlag;

        /// <summary>
        /// Defaults are empty strings rather than null, so GetBufSize, PutUnzipBuf and ToString can
        /// touch name and allianceName on a freshly built instance.
        /// </summary>
        public Puzzle_PlayerBaseInfo()
        {
            this.cid = 0;
            this.level = 0;
            this.name = "";
            this.icon = 0;
            this.iconBak = 0;
            this.vipLvl = 0;
            this.nationPower = 0;
            this.allianceName = "";
            this.allianceFlag = 0;
        }

        /// <summary>
        /// Stores the arguments as given, with no checks; ToString calls ToString on both strings,
        /// so a null name or alliance name would throw there.
        /// </summary>
        public Puzzle_PlayerBaseInfo(long _cid, int _level, String _name, long _icon, long _iconBak, int _vipLvl, long _nationPower, String _allianceName, long _allianceFlag)
        {
            this.cid = _cid;
            this.level = _level;
            this.name = _name;
            this.icon = _icon;
            this.iconBak = _iconBak;
            this.vipLvl = _vipLvl;
            this.nationPower = _nationPower;
            this.allianceName = _allianceName;
            this.allianceFlag = _allianceFlag;
        }

        /// <summary>
        /// Both order bytes are 0; they are the two header bytes makeFullPackage writes before the
        /// body.
        /// </summary>
        public byte getMainOrder()
        {
            return 0;
        }
        public byte getSubOrder()
        {
            return 0;
        }

        public long getCid()
        {
            return this.cid;
        }
        public void setCid(long _cid)
        {
            this.cid = _cid;
        }






        public int getLevel()
        {
            return this.level;
        }
        public void setLevel(int _level)
        {
            this.level = _level;
        }






        public String getName()
        {
            return this.name;
        }
        public void setName(String _name)
        {
            this.name = _name;
        }






        public long getIcon()
        {
            return this.icon;
        }
        public void setIcon(long _icon)
        {
            this.icon = _icon;
        }






        public long getIconBak()
        {
            return this.iconBak;
        }
        public void setIconBak(long _iconBak)
        {
            this.iconBak = _iconBak;
        }






        public int getVipLvl()
        {
            return this.vipLvl;
        }
        public void setVipLvl(int _vipLvl)
        {
            this.vipLvl = _vipLvl;
        }






        public long getNationPower()
        {
            return this.nationPower;
        }
        public void setNationPower(long _nationPower)
        {
            this.nationPower = _nationPower;
        }






        public String getAllianceName()
        {
            return this.allianceName;
        }
        public void setAllianceName(String _allianceName)
        {
            this.allianceName = _allianceName;
        }






        public long getAllianceFlag()
        {
            return this.allianceFlag;
        }
        public void setAllianceFlag(long _allianceFlag)
        {
            this.allianceFlag = _allianceFlag;
        }







        /// <summary>
        /// 48 covers the fixed-width fields: five longs (cid, icon, iconBak, nationPower,
        /// allianceFlag) at 8 bytes and two ints (level, vipLvl) at 4, i.e. 40 + 8. The two strings
        /// add whatever GetStringBufSize reports for their current values. Containers write this
        /// value as the length prefix, so it must stay equal to what PutUnzipBuf actually writes.
        /// </summary>
        public int GetBufSize()
        {
            return 48 + ALProtocolCommon.GetStringBufSize(name) + ALProtocolCommon.GetStringBufSize(allianceName); ;
        }

        /// <summary>
        /// Same as GetBufSize plus 2 for the main and sub order bytes; makeFullPackage computes
        /// GetBufSize() + 2 itself rather than calling this.
        /// </summary>
        public int GetFullPackBufSize()
        {
            return 50 + ALProtocolCommon.GetStringBufSize(name) + ALProtocolCommon.GetStringBufSize(allianceName); ;
        }

        /// <summary>
        /// Reads fields in exactly the order PutUnzipBuf writes them. A positive _finalPos marks
        /// the end of this structure's slice, and once the position reaches it the remaining fields
        /// keep their previous values (the defaults on a new instance). The check runs only before
        /// each field, so a field that starts inside the slice is read whole. Zero or less, such as
        /// the -1 from readPackage, turns the checks off.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            cid = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            level = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            name = _buf.getString();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            icon = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            iconBak = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            vipLvl = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            nationPower = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            allianceName = _buf.getString();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            allianceFlag = _buf.getLong();
        }

        /// <summary>
        /// The field order here is the wire format; any change must be mirrored in ReadUnzipBuf and
        /// GetBufSize.
        /// </summary>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(cid);
            _buf.putInt(level);
            _buf.putString(name);
            _buf.putLong(icon);
            _buf.putLong(iconBak);
            _buf.putInt(vipLvl);
            _buf.putLong(nationPower);
            _buf.putString(allianceName);
            _buf.putLong(allianceFlag);
        }

        /// <summary>
        /// Allocates the body size plus the two order bytes, then writes the header followed by the
        /// body.
        /// </summary>
        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(getMainOrder());
            buf.put(getSubOrder());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        /// <summary>
        /// Appends the header and body to a buffer the caller owns; a null buffer makes this a
        /// no-op.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /// <summary>
        /// Writes the body only, with no order bytes; readPackage consumes no header, so this is
        /// the form it matches.
        /// </summary>
        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        /// <summary>
        /// Passes -1, which disables the end checks, so all nine fields are read regardless of the
        /// array's length.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(buf, -1);
        }
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }


        /// <summary>
        /// Produces "{cid:..., level:..., ... allianceFlag:..., }", with a trailing ", " before the
        /// closing brace.
        /// </summary>
        public override String ToString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("{");
            stb.Append("cid").Append(":").Append(cid.ToString()).Append(", ");
            stb.Append("level").Append(":").Append(level.ToString()).Append(", ");
            stb.Append("name").Append(":").Append(name.ToString()).Append(", ");
            stb.Append("icon").Append(":").Append(icon.ToString()).Append(", ");
            stb.Append("iconBak").Append(":").Append(iconBak.ToString()).Append(", ");
            stb.Append("vipLvl").Append(":").Append(vipLvl.ToString()).Append(", ");
            stb.Append("nationPower").Append(":").Append(nationPower.ToString()).Append(", ");
            stb.Append("allianceName").Append(":").Append(allianceName.ToString()).Append(", ");
            stb.Append("allianceFlag").Append(":").Append(allianceFlag.ToString()).Append(", ");
            stb.Append("}");
            return stb.ToString();
        }
    }
}
