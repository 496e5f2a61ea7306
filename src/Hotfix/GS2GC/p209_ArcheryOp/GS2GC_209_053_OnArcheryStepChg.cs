/*
 * Carries a step, a score and a box id as a fixed 20-byte binary body under main order 209 and sub
 * order 53. The fields go long, int, long in that order, and PutUnzipBuf, ReadUnzipBuf and both
 * size methods must keep that layout in step. makePackage emits the body. makeFullPackage puts the
 * two order bytes in front, for 22 bytes. readPackage decodes a body without order bytes.
 */
using System.Text;
using Hotfix.HotfixCommon;

// message GS2GC_209_053_OnArcheryStepChg {
namespace Hotfix.GS2GC.p209_ArcheryOp
{
public class GS2GC_209_053_OnArcheryStepChg : ALBasicProtocolPack._IALProtocolStructure {
    private long step;
    private int score;
    private long boxId;

    /// <summary>
    /// These zeros remain in any field that a bounded ReadUnzipBuf call stops before.
    /// </summary>
    public GS2GC_209_053_OnArcheryStepChg()
    {
        step = 0L;
        score = 0;
        boxId = 0L;
    }

    public GS2GC_209_053_OnArcheryStepChg(long _step, int _score, long _boxId)
    {
        step = _step;
        score = _score;
        boxId = _boxId;
    }

    public byte getMainOrder()
    {
        return 209;
    }

    public byte getSubOrder()
    {
        return 53;
    }

    public long getStep()
    {
        return step;
    }

    public void setStep(long _step)
    {
        this.step = _step;
    }

    public int getScore()
    {
        return score;
    }

    public void setScore(int _score)
    {
        this.score = _score;
    }

    public long getBoxId()
    {
        return boxId;
    }

    public void setBoxId(long _boxId)
    {
        this.boxId = _boxId;
    }

    /// <summary>
    /// 8 + 4 + 8 = 20 bytes. GetFullPackBufSize adds 2 for the order bytes, giving 22.
    /// </summary>
    public int GetBufSize()
    {
        int buf_size = 0;
        buf_size += 8;//step
        buf_size += 4;//score
        buf_size += 8;//boxId
        return buf_size;
    }

    public int GetFullPackBufSize()
    {
        int buf_size = 0;
        buf_size += 2;
        buf_size += 8;//step
        buf_size += 4;//score
        buf_size += 8;//boxId
        return buf_size;
    }

    /// <summary>
    /// A positive _finalPos is checked before each field. Example: with _finalPos 8 bytes past the
    /// start, it reads step and returns, leaving score and boxId unchanged. With -1, as readPackage
    /// passes, all three are read.
    /// </summary>
    public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
    {
        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        step = _buf.getLong();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        score = _buf.getInt();

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        boxId = _buf.getLong();
        return;
    }

    /// <summary>
    /// The order here, long, int, long, must mirror ReadUnzipBuf. Swapping score and boxId would
    /// shift every later byte.
    /// </summary>
    public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        _buf.putLong(step);
        _buf.putInt(score);
        _buf.putLong(boxId);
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
    /// Writes 22 bytes at the current position of the caller's buffer, and skips writing entirely
    /// when it is null.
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
    /// Decodes from the start of a new buffer over the array with no end limit, so order bytes must
    /// not be present.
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
        sb.Append("step").Append(":").Append(step.ToString()).Append(", ");
        sb.Append("score").Append(":").Append(score.ToString()).Append(", ");
        sb.Append("boxId").Append(":").Append(boxId.ToString()).Append(", ");
        sb.Append("}");
        return sb.ToString();
    }
};
}
