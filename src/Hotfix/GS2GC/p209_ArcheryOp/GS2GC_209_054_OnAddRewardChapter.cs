/*
 * Carries a single 8-byte chapterId under main order 209 and sub order 54. makePackage returns
 * those 8 bytes alone. makeFullPackage prefixes the two order bytes, giving 10. readPackage reads
 * the id back from a body that starts directly with it.
 */
using System.Text;
using Hotfix.HotfixCommon;

// message GS2GC_209_054_OnAddRewardChapter {
namespace Hotfix.GS2GC.p209_ArcheryOp
{
public class GS2GC_209_054_OnAddRewardChapter : ALBasicProtocolPack._IALProtocolStructure {
    private long chapterId;

    /// <summary>
    /// chapterId is 0 until set, and it stays 0 when a bounded read stops before it.
    /// </summary>
    public GS2GC_209_054_OnAddRewardChapter()
    {
        chapterId = 0L;
    }

    public GS2GC_209_054_OnAddRewardChapter(long _chapterId)
    {
        chapterId = _chapterId;
    }

    public byte getMainOrder()
    {
        return 209;
    }

    public byte getSubOrder()
    {
        return 54;
    }

    public long getChapterId()
    {
        return chapterId;
    }

    public void setChapterId(long _chapterId)
    {
        this.chapterId = _chapterId;
    }

    /// <summary>
    /// The body is one long, 8 bytes, and GetFullPackBufSize adds 2 to give 10.
    /// </summary>
    public int GetBufSize()
    {
        int buf_size = 0;
        buf_size += 8;//chapterId
        return buf_size;
    }

    public int GetFullPackBufSize()
    {
        int buf_size = 0;
        buf_size += 2;
        buf_size += 8;//chapterId
        return buf_size;
    }

    /// <summary>
    /// If a positive _finalPos has already been reached, nothing is read and chapterId keeps its
    /// value. A limit of -1 or 0 always reads.
    /// </summary>
    public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
    {
        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        chapterId = _buf.getLong();
        return;
    }

    public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        _buf.putLong(chapterId);
        return;
    }

    /// <summary>
    /// Allocates 8 + 2 = 10 bytes, then writes main order 209, sub order 54 and the id.
    /// </summary>
    public byte[] makeFullPackage()
    {
        ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
        buf.put(getMainOrder());
        buf.put(getSubOrder());
        PutUnzipBuf(buf);
        return buf.getBuf();
    }

    /// <summary>
    /// Writes into the caller's buffer at its current position, which must have 10 bytes free. Null
    /// makes this a no-op.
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
    /// Reads from the start of a new buffer over the array, so the array must begin with the id,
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
        sb.Append("chapterId").Append(":").Append(chapterId.ToString()).Append(", ");
        sb.Append("}");
        return sb.ToString();
    }
};
}
