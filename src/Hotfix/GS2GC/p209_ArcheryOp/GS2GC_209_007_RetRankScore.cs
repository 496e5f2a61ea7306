/*
 * Holds an error code plus a personal and a team score with their ranks, and packs them into a
 * fixed-size binary message with main order 209 and sub order 7. makePackage writes only the
 * 28-byte body. makeFullPackage writes the two order bytes and then the body. readPackage decodes
 * the body only. PutUnzipBuf and ReadUnzipBuf must walk the five fields in the same order and
 * widths, and GetBufSize must add up exactly those widths, because buffers are allocated to that
 * size.
 */
using System.Text;
using Hotfix.HotfixCommon;

// message GS2GC_209_007_RetRankScore {
namespace Hotfix.GS2GC.p209_ArcheryOp
{
public class GS2GC_209_007_RetRankScore : ALBasicProtocolPack._IALProtocolStructure {
    private int errCode;
    private long myScore;
    private int myRank;
    private long teamScore;
    private int teamRank;

    /// <summary>
    /// These zeros matter when reading: a field that ReadUnzipBuf skips because it reached
    /// _finalPos keeps its current value, which is zero on a fresh instance.
    /// </summary>
    public GS2GC_209_007_RetRankScore()
    {
        errCode = 0;
        myScore = 0L;
        myRank = 0;
        teamScore = 0L;
        teamRank = 0;
    }

    public GS2GC_209_007_RetRankScore(int _errCode, long _myScore, int _myRank, long _teamScore, int _teamRank)
    {
        errCode = _errCode;
        myScore = _myScore;
        myRank = _myRank;
        teamScore = _teamScore;
        teamRank = _teamRank;
    }

    public byte getMainOrder()
    {
        return 209;
    }

    public byte getSubOrder()
    {
        return 7;
    }

    public int getErrCode()
    {
        return errCode;
    }

    public void setErrCode(int _errCode)
    {
        this.errCode = _errCode;
    }

    public long getMyScore()
    {
        return myScore;
    }

    public void setMyScore(long _myScore)
    {
        this.myScore = _myScore;
    }

    public int getMyRank()
    {
        return myRank;
    }

    public void setMyRank(int _myRank)
    {
        this.myRank = _myRank;
    }

    public long getTeamScore()
    {
        return teamScore;
    }

    public void setTeamScore(long _teamScore)
    {
        this.teamScore = _teamScore;
    }

    public int getTeamRank()
    {
        return teamRank;
    }

    public void setTeamRank(int _teamRank)
    {
        this.teamRank = _teamRank;
    }

    /// <summary>
    /// Adds the field widths: 4 + 8 + 4 + 8 + 4 = 28 bytes. Adding or widening a field means
    /// changing this method, GetFullPackBufSize and both buffer walkers together.
    /// </summary>
    public int GetBufSize()
    {
        int buf_size = 0;
        buf_size += 4;//errCode
        buf_size += 8;//myScore
        buf_size += 4;//myRank
        buf_size += 8;//teamScore
        buf_size += 4;//teamRank
        return buf_size;
    }

    /// <summary>
    /// The 28-byte body plus the two order bytes gives 30, the same size makeFullPackage allocates.
    /// </summary>
    public int GetFullPackBufSize()
    {
        int buf_size = 0;
        buf_size += 2;
        buf_size += 4;//errCode
        buf_size += 8;//myScore
        buf_size += 4;//myRank
        buf_size += 8;//teamScore
        buf_size += 4;//teamRank
        return buf_size;
    }

    /// <summary>
    /// Before each field it returns if a positive _finalPos has been reached, so later fields keep
    /// their old values. With -1 or 0 every field is read. Example: with _finalPos 12 bytes past
    /// the start, it reads errCode (4) and myScore (8), then returns, leaving myRank, teamScore and
    /// teamRank unchanged. The check runs before a read, so a field that starts before _finalPos is
    /// read whole.
    /// </summary>
    public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
    {
        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        errCode = _buf.getInt();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        myScore = _buf.getLong();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        myRank = _buf.getInt();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        teamScore = _buf.getLong();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        teamRank = _buf.getInt();
        return;
    }

    /// <summary>
    /// The write order and widths here must match ReadUnzipBuf exactly, or every later field is
    /// decoded from the wrong offset.
    /// </summary>
    public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        _buf.putInt(errCode);
        _buf.putLong(myScore);
        _buf.putInt(myRank);
        _buf.putLong(teamScore);
        _buf.putInt(teamRank);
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
    /// Writes the order bytes and body at the current position of a buffer the caller owns, which
    /// needs 30 bytes free. A null buffer is ignored and nothing is written.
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
    /// Passes -1, so no end limit applies. It decodes fields from a new buffer over the array and
    /// skips no order bytes, so the array must hold a body like the one makePackage produces.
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
        sb.Append("myScore").Append(":").Append(myScore.ToString()).Append(", ");
        sb.Append("myRank").Append(":").Append(myRank.ToString()).Append(", ");
        sb.Append("teamScore").Append(":").Append(teamScore.ToString()).Append(", ");
        sb.Append("teamRank").Append(":").Append(teamRank.ToString()).Append(", ");
        sb.Append("}");
        return sb.ToString();
    }
};
}
