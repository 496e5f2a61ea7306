/*
 * Carries an int value, a skill id and a nested player base record as binary under main order 209
 * and sub order 52. The two fixed fields come first (4 and 8 bytes). The record follows as a
 * 4-byte length from its own GetBufSize, then its own body. When reading, that length bounds the
 * nested reader, and the position is then moved to the record's end. Sizing, writing, reading and
 * ToString all call into playerBaseInfo, so it must never be left null.
 */
using System.Text;
using Hotfix.HotfixCommon;

// message GS2GC_209_052_OnSkillChg {
namespace Hotfix.GS2GC.p209_ArcheryOp
{
public class GS2GC_209_052_OnSkillChg : ALBasicProtocolPack._IALProtocolStructure {
    private int value;
    private long skillId;
    private Common.Common_PlayerBaseInfo playerBaseInfo;

    /// <summary>
    /// The default constructor gives an empty record as the read target. The three-argument
    /// constructor stores its argument as is, and a null there makes sizing and packing throw.
    /// </summary>
    public GS2GC_209_052_OnSkillChg()
    {
        value = 0;
        skillId = 0L;
        playerBaseInfo = new Common.Common_PlayerBaseInfo();
    }

    public GS2GC_209_052_OnSkillChg(int _value, long _skillId, Common.Common_PlayerBaseInfo _playerBaseInfo)
    {
        value = _value;
        skillId = _skillId;
        playerBaseInfo = _playerBaseInfo;
    }

    public byte getMainOrder()
    {
        return 209;
    }

    public byte getSubOrder()
    {
        return 52;
    }

    public int getValue()
    {
        return value;
    }

    public void setValue(int _value)
    {
        this.value = _value;
    }

    public long getSkillId()
    {
        return skillId;
    }

    public void setSkillId(long _skillId)
    {
        this.skillId = _skillId;
    }

    public Common.Common_PlayerBaseInfo getPlayerBaseInfo()
    {
        return playerBaseInfo;
    }

    public void setPlayerBaseInfo(Common.Common_PlayerBaseInfo _playerBaseInfo)
    {
        this.playerBaseInfo = _playerBaseInfo;
    }

    /// <summary>
    /// 4 + 8 for the fixed fields, plus 4 for the length prefix, plus the record's own size.
    /// Example: a record of 30 bytes gives 46, or 48 with the order bytes.
    /// </summary>
    public int GetBufSize()
    {
        int buf_size = 0;
        buf_size += 4;//value
        buf_size += 8;//skillId
        buf_size += 4 + playerBaseInfo.GetBufSize();//playerBaseInfo
        return buf_size;
    }

    public int GetFullPackBufSize()
    {
        int buf_size = 0;
        buf_size += 2;
        buf_size += 4;//value
        buf_size += 8;//skillId
        buf_size += 4 + playerBaseInfo.GetBufSize();//playerBaseInfo
        return buf_size;
    }

    /// <summary>
    /// Each positive _finalPos check comes before a field. If the limit falls after skillId, the
    /// record is not read and keeps its current content. For the record, startPos + buf_size
    /// becomes the nested limit. Example: a length of 30 read at position 16 bounds the record's
    /// reader at 46, and the position is set to 46 afterwards.
    /// </summary>
    public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
    {
        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        value = _buf.getInt();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        skillId = _buf.getLong();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        int buf_size = _buf.getInt();
        int startPos = _buf.getCurPos();
        playerBaseInfo.ReadUnzipBuf(_buf, startPos + buf_size);
        _buf.setPosition(startPos + buf_size);
        return;
    }

    public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        // The nested length written here must equal what playerBaseInfo.PutUnzipBuf emits, because
        // the reader skips to startPos plus this value.
        _buf.putInt(this.value);
        _buf.putLong(this.skillId);
        _buf.putInt(playerBaseInfo.GetBufSize());
        playerBaseInfo.PutUnzipBuf(_buf);
        return;
    }

    public byte[] makeFullPackage()
    {
        // GetBufSize() + 2 leaves room for the main and sub order bytes ahead of the body.
        ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
        buf.put(getMainOrder());
        buf.put(getSubOrder());
        PutUnzipBuf(buf);
        return buf.getBuf();
    }

    public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
    {
        if (_recBuf == null)
            return;
        _recBuf.put(getMainOrder());
        _recBuf.put(getSubOrder());
        PutUnzipBuf(_recBuf);
        return;
    }

    public byte[] makePackage()
    {
        ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
        PutUnzipBuf(buf);
        return buf.getBuf();
    }

    /// <summary>
    /// No end limit (-1) and no order bytes are skipped, so the array must start with the value
    /// field.
    /// </summary>
    public void readPackage(byte[] _buf)
    {
        ALBasicProtocolPack.ALProtocolBuf buf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
        ReadUnzipBuf(buf, -1);
        return;
    }

    public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        ReadUnzipBuf(_buf, -1);
        return;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("{");
        sb.Append("value").Append(":").Append(value.ToString()).Append(", ");
        sb.Append("skillId").Append(":").Append(skillId.ToString()).Append(", ");
        sb.Append("playerBaseInfo").Append(":").Append(playerBaseInfo.ToString()).Append(", ");
        sb.Append("}");
        return sb.ToString();
    }
};
}
