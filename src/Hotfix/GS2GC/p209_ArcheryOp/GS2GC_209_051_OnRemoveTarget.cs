/*
 * Carries a single 8-byte dbId under main order 209 and sub order 51. makePackage writes the bare
 * 8 bytes. makeFullPackage puts the two order bytes ahead of them for a 10-byte result.
 * readPackage reads the value back from a body that has no order bytes.
 */
using System.Text;
using Hotfix.HotfixCommon;

// message GS2GC_209_051_OnRemoveTarget {
namespace Hotfix.GS2GC.p209_ArcheryOp
{
public class GS2GC_209_051_OnRemoveTarget : ALBasicProtocolPack._IALProtocolStructure {
    private long dbId;

    /// <summary>
    /// dbId stays 0 if ReadUnzipBuf returns before reading it.
    /// </summary>
    public GS2GC_209_051_OnRemoveTarget()
    {
        dbId = 0L;
    }

    public GS2GC_209_051_OnRemoveTarget(long _dbId)
    {
        dbId = _dbId;
    }

    public byte getMainOrder()
    {
        return 209;
    }

    public byte getSubOrder()
    {
        return 51;
    }

    public long getDbId()
    {
        return dbId;
    }

    public void setDbId(long _dbId)
    {
        this.dbId = _dbId;
    }

    /// <summary>
    /// One long field gives an 8-byte body. GetFullPackBufSize adds the 2 order bytes for 10.
    /// </summary>
    public int GetBufSize()
    {
        int buf_size = 0;
        buf_size += 8;//dbId
        return buf_size;
    }

    public int GetFullPackBufSize()
    {
        int buf_size = 0;
        buf_size += 2;
        buf_size += 8;//dbId
        return buf_size;
    }

    /// <summary>
    /// With a positive _finalPos at or before the current position, the method returns without
    /// reading and dbId keeps its earlier value. readPackage passes -1, which always reads.
    /// </summary>
    public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
    {
        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        dbId = _buf.getLong();
        return;
    }

    public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        _buf.putLong(dbId);
        return;
    }

    public byte[] makeFullPackage()
    {
        ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
        buf.put(getMainOrder());
        buf.put(getSubOrder());
        PutUnzipBuf(buf);
        return buf.getBuf();
    }

    /// <summary>
    /// Writes 10 bytes at the caller's buffer position, and a null buffer is ignored.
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
    /// Reads from the start of a new buffer over the array, so the array must begin with the dbId,
    /// not with order bytes.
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
        sb.Append("dbId").Append(":").Append(dbId.ToString()).Append(", ");
        sb.Append("}");
        return sb.ToString();
    }
};
}
