/*
 * Holds an error code, a chapter id, an arrow count and a skill id, and packs them into a fixed
 * 24-byte binary body under main order 209 and sub order 8. makePackage emits the bare body.
 * makeFullPackage puts the two order bytes in front of it. readPackage fills the fields from a
 * body. PutUnzipBuf and ReadUnzipBuf share one field order (errCode, chapterId,
 * rewardChapterArrowCount, skillId), and the size methods must agree with it because the output
 * buffer is allocated to exactly their total.
 */
using System.Text;
using Hotfix.HotfixCommon;

// message GS2GC_209_008_RetStartChapter {
namespace Hotfix.GS2GC.p209_ArcheryOp
{
public class GS2GC_209_008_RetStartChapter : ALBasicProtocolPack._IALProtocolStructure {
    private int errCode;
    private long chapterId;
    private int rewardChapterArrowCount;
    private long skillId;

    /// <summary>
    /// A fresh instance starts at zero, and a field that ReadUnzipBuf does not reach keeps that
    /// zero.
    /// </summary>
    public GS2GC_209_008_RetStartChapter()
    {
        errCode = 0;
        chapterId = 0L;
        rewardChapterArrowCount = 0;
        skillId = 0L;
    }

    public GS2GC_209_008_RetStartChapter(int _errCode, long _chapterId, int _rewardChapterArrowCount, long _skillId)
    {
        errCode = _errCode;
        chapterId = _chapterId;
        rewardChapterArrowCount = _rewardChapterArrowCount;
        skillId = _skillId;
    }

    public byte getMainOrder()
    {
        return 209;
    }

    public byte getSubOrder()
    {
        return 8;
    }

    public int getErrCode()
    {
        return errCode;
    }

    public void setErrCode(int _errCode)
    {
        this.errCode = _errCode;
    }

    public long getChapterId()
    {
        return chapterId;
    }

    public void setChapterId(long _chapterId)
    {
        this.chapterId = _chapterId;
    }

    public int getRewardChapterArrowCount()
    {
        return rewardChapterArrowCount;
    }

    public void setRewardChapterArrowCount(int _rewardChapterArrowCount)
    {
        this.rewardChapterArrowCount = _rewardChapterArrowCount;
    }

    public long getSkillId()
    {
        return skillId;
    }

    public void setSkillId(long _skillId)
    {
        this.skillId = _skillId;
    }

    /// <summary>
    /// 4 + 8 + 4 + 8 = 24 bytes. Any change to the field set must be made here, in
    /// GetFullPackBufSize and in both walkers at once.
    /// </summary>
    public int GetBufSize()
    {
        int buf_size = 0;
        buf_size += 4;//errCode
        buf_size += 8;//chapterId
        buf_size += 4;//rewardChapterArrowCount
        buf_size += 8;//skillId
        return buf_size;
    }

    /// <summary>
    /// The 24-byte body plus 2 order bytes gives 26.
    /// </summary>
    public int GetFullPackBufSize()
    {
        int buf_size = 0;
        buf_size += 2;
        buf_size += 4;//errCode
        buf_size += 8;//chapterId
        buf_size += 4;//rewardChapterArrowCount
        buf_size += 8;//skillId
        return buf_size;
    }

    /// <summary>
    /// Each positive _finalPos check runs before a field is read. Example: with _finalPos 16 bytes
    /// past the start, it reads errCode, chapterId and rewardChapterArrowCount (4 + 8 + 4) and
    /// returns before skillId, which keeps its previous value. A limit of -1 or 0 disables the
    /// check.
    /// </summary>
    public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
    {
        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        errCode = _buf.getInt();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        chapterId = _buf.getLong();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        rewardChapterArrowCount = _buf.getInt();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        skillId = _buf.getLong();
        return;
    }

    public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        _buf.putInt(errCode);
        _buf.putLong(chapterId);
        _buf.putInt(rewardChapterArrowCount);
        _buf.putLong(skillId);
        return;
    }

    /// <summary>
    /// Allocates GetBufSize() + 2, the same value as GetFullPackBufSize: one byte for each order,
    /// then the body.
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
    /// Appends into a caller-supplied buffer at its current position, so the caller must leave 26
    /// bytes free. Null makes this a silent no-op.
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
    /// Reads from the start of a new buffer over the array with no end limit, and no order bytes
    /// are skipped first.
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
        sb.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
        sb.Append("chapterId").Append(":").Append(chapterId.ToString()).Append(", ");
        sb.Append("rewardChapterArrowCount").Append(":").Append(rewardChapterArrowCount.ToString()).Append(", ");
        sb.Append("skillId").Append(":").Append(skillId.ToString()).Append(", ");
        sb.Append("}");
        return sb.ToString();
    }
};
}
