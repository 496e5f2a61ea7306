/*
 * Carries a nested target record and a reward-stage flag in binary form under main order 209 and
 * sub order 50. The target is written as a 4-byte length taken from its own GetBufSize, then its
 * own body, then a single flag byte. When reading, that length marks where the nested body ends,
 * so the target's reader is limited to it and the position then jumps past it. Packing, sizing and
 * reading all call into targetInfo, so it must be set before any of them runs.
 */
using System.Text;
using Hotfix.HotfixCommon;

// message GS2GC_209_050_OnAddTarget {
namespace Hotfix.GS2GC.p209_ArcheryOp
{
public class GS2GC_209_050_OnAddTarget : ALBasicProtocolPack._IALProtocolStructure {
    private Common_TargetInfo targetInfo;
    private bool isRewardStage;

    /// <summary>
    /// Creates an empty target so that sizing and ReadUnzipBuf have an object to work on. The other
    /// constructor stores whatever it is given, and a null there makes GetBufSize, PutUnzipBuf and
    /// ToString throw.
    /// </summary>
    public GS2GC_209_050_OnAddTarget()
    {
        targetInfo = new Common_TargetInfo();
        isRewardStage = false;
    }

    public GS2GC_209_050_OnAddTarget(Common_TargetInfo _targetInfo, bool _isRewardStage)
    {
        targetInfo = _targetInfo;
        isRewardStage = _isRewardStage;
    }

    public byte getMainOrder()
    {
        return 209;
    }

    public byte getSubOrder()
    {
        return 50;
    }

    public Common_TargetInfo getTargetInfo()
    {
        return targetInfo;
    }

    public void setTargetInfo(Common_TargetInfo _targetInfo)
    {
        this.targetInfo = _targetInfo;
    }

    public bool getIsRewardStage()
    {
        return isRewardStage;
    }

    public void setIsRewardStage(bool _isRewardStage)
    {
        this.isRewardStage = _isRewardStage;
    }

    /// <summary>
    /// Length prefix, nested body and flag byte. Example: a target whose GetBufSize is 20 gives 4 +
    /// 20 + 1 = 25, or 27 with the order bytes.
    /// </summary>
    public int GetBufSize()
    {
        int buf_size = 0;
        buf_size += 4 + targetInfo.GetBufSize();//targetInfo
        buf_size += 1;//isRewardStage
        return buf_size;
    }

    public int GetFullPackBufSize()
    {
        int buf_size = 0;
        buf_size += 2;
        buf_size += 4 + targetInfo.GetBufSize();//targetInfo
        buf_size += 1;//isRewardStage
        return buf_size;
    }

    /// <summary>
    /// Reads the length, then limits the target's reader to startPos + buf_size. setPosition then
    /// moves to that end even if the nested reader consumed fewer bytes, so isRewardStage is read
    /// at its real offset. Example: a length of 20 read at position 6 sets the end to 30, and the
    /// flag is read from byte 30.
    /// </summary>
    public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
    {
        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        int buf_size = _buf.getInt();
        int startPos = _buf.getCurPos();
        targetInfo.ReadUnzipBuf(_buf, startPos + buf_size);
        _buf.setPosition(startPos + buf_size);

        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        // Any non-zero byte decodes as true, while PutUnzipBuf only ever writes 1 or 0.
        isRewardStage = _buf.get() != (byte)0;
        return;
    }

    public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        // The prefix comes from the same GetBufSize the reader relies on. If it differs from the
        // bytes targetInfo.PutUnzipBuf actually writes, the reader's jump lands in the wrong
        // place.
        _buf.putInt(targetInfo.GetBufSize());
        targetInfo.PutUnzipBuf(_buf);
        _buf.put((isRewardStage?(byte)1 : (byte)0));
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
        sb.Append("targetInfo").Append(":").Append(targetInfo.ToString()).Append(", ");
        sb.Append("isRewardStage").Append(":").Append(isRewardStage.ToString()).Append(", ");
        sb.Append("}");
        return sb.ToString();
    }
};
}
