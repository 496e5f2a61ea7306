/*
 * Carries an int value and a variable-length list of long ids as binary under main order 209 and
 * sub order 56. The list goes on the wire as a 2-byte count followed by 8 bytes per entry. Size
 * therefore depends on the list's current length, and GetBufSize must be computed from the same
 * list that PutUnzipBuf then writes. Reading appends to the list already held by the instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Hotfix.HotfixCommon;

// message GS2GC_209_056_OnSpoilsValueChg {
namespace Hotfix.GS2GC.p209_ArcheryOp
{
public class GS2GC_209_056_OnSpoilsValueChg : ALBasicProtocolPack._IALProtocolStructure {
    private int value;
    private List<long> gainSpoilsList;

    /// <summary>
    /// Starts with an empty list so that adds and reads have somewhere to go. The two-argument
    /// constructor keeps the given list object, and a null there makes sizing, writing and reading
    /// throw.
    /// </summary>
    public GS2GC_209_056_OnSpoilsValueChg()
    {
        value = 0;
        gainSpoilsList = new List<long>();
    }

    public GS2GC_209_056_OnSpoilsValueChg(int _value, List<long> _gainSpoilsList)
    {
        value = _value;
        gainSpoilsList = _gainSpoilsList;
    }

    public byte getMainOrder()
    {
        return 209;
    }

    public byte getSubOrder()
    {
        return 56;
    }

    public int getValue()
    {
        return value;
    }

    public void setValue(int _value)
    {
        this.value = _value;
    }

    /// <summary>
    /// Returns the live list itself, so changes made through it alter what is sized and written
    /// next.
    /// </summary>
    public List<long> getGainSpoilsList()
    {
        return gainSpoilsList;
    }

    public void addGainSpoilsList(long _gainSpoilsList)
    {
        gainSpoilsList.Add( _gainSpoilsList);
    }

    /// <summary>
    /// 4 for value, 2 for the count, and 8 per entry. Example: 3 entries give 4 + 2 + 24 = 30, or
    /// 32 with the order bytes.
    /// </summary>
    public int GetBufSize()
    {
        int buf_size = 0;
        buf_size += 4;//value
        buf_size += 2 + gainSpoilsList.Count * 8;//gainSpoilsList
        return buf_size;
    }

    public int GetFullPackBufSize()
    {
        int buf_size = 0;
        buf_size += 2;
        buf_size += 4;//value
        buf_size += 2 + gainSpoilsList.Count * 8;//gainSpoilsList
        return buf_size;
    }

    /// <summary>
    /// The _finalPos check runs before value and before the count, but not inside the loop. Once
    /// the count is read, that many longs are read. Entries are added to the existing list, so
    /// reading into an instance that already holds ids keeps the old ones in front.
    /// </summary>
    public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
    {
        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        value = _buf.getInt();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        // The count is read as a signed 16-bit value to match putShort in PutUnzipBuf. A count of
        // 0 or less reads no entries.
        short gainSpoilsList_size = _buf.getShort();
        for (int i = 0; i < gainSpoilsList_size; i++) {
            long _gainSpoilsList = 0L;
            _gainSpoilsList = _buf.getLong();
            gainSpoilsList.Add(_gainSpoilsList);
        }
        return;
    }

    public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        _buf.putInt(this.value);
        // The count is written as a short, so the list length has to fit in 16 bits to round-trip
        // through ReadUnzipBuf.
        _buf.putShort((short)gainSpoilsList.Count);
        for (int i = 0; i < gainSpoilsList.Count; i++) {
            _buf.putLong(gainSpoilsList[i]);
        }
        return;
    }

    public byte[] makeFullPackage()
    {
        // GetBufSize() + 2 leaves room for the two order bytes ahead of the count-prefixed body.
        ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
        buf.put(getMainOrder());
        buf.put(getSubOrder());
        PutUnzipBuf(buf);
        return buf.getBuf();
    }

    /// <summary>
    /// Writes at the caller buffer's current position, which needs GetFullPackBufSize bytes free.
    /// Null makes this a no-op.
    /// </summary>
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
    /// No end limit and no order bytes are skipped, and decoded ids are appended to this instance's
    /// list.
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
        sb.Append("gainSpoilsList").Append(":").Append(gainSpoilsList.ToString()).Append(", ");
        sb.Append("}");
        return sb.ToString();
    }
};
}
