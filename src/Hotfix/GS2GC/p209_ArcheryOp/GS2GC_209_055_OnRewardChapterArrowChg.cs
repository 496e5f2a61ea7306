/*
 * Carries a single 4-byte arrowCount under main order 209 and sub order 55. makePackage emits the
 * 4-byte body. makeFullPackage prefixes the two order bytes for a 6-byte result. readPackage fills
 * arrowCount from a body with no order bytes in front.
 */
using System.Text;
using Hotfix.HotfixCommon;

// message GS2GC_209_055_OnRewardChapterArrowChg {
namespace Hotfix.GS2GC.p209_ArcheryOp
{
public class GS2GC_209_055_OnRewardChapterArrowChg : ALBasicProtocolPack._IALProtocolStructure {
    private int arrowCount;

    /// <summary>
    /// arrowCount starts at 0 and keeps that value when a bounded read returns before it.
    /// </summary>
    public GS2GC_209_055_OnRewardChapterArrowChg()
    {
        arrowCount = 0;
    }

    public GS2GC_209_055_OnRewardChapterArrowChg(int _arrowCount)
    {
        arrowCount = _arrowCount;
    }

    public byte getMainOrder()
    {
        return 209;
    }

    public byte getSubOrder()
    {
        return 55;
    }

    public int getArrowCount()
    {
        return arrowCount;
    }

    public void setArrowCount(int _arrowCount)
    {
        this.arrowCount = _arrowCount;
    }

    /// <summary>
    /// One int gives a 4-byte body, and GetFullPackBufSize adds 2 order bytes to give 6.
    /// </summary>
    public int GetBufSize()
    {
        int buf_size = 0;
        buf_size += 4;//arrowCount
        return buf_size;
    }

    public int GetFullPackBufSize()
    {
        int buf_size = 0;
        buf_size += 2;
        buf_size += 4;//arrowCount
        return buf_size;
    }

    /// <summary>
    /// When a positive _finalPos is already reached, it returns without reading. readPackage passes
    /// -1, so the int is always read there.
    /// </summary>
    public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
    {
        if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            return;
        arrowCount = _buf.getInt();
        return;
    }

    public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
    {
        _buf.putInt(arrowCount);
        return;
    }

    /// <summary>
    /// Allocates 4 + 2 = 6 bytes: order bytes 209 and 55, then the count.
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
    /// Writes 6 bytes at the caller buffer's current position, and does nothing for a null buffer.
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
    /// Decodes from the start of a new buffer over the array with no end limit, and skips no order
    /// bytes.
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
        sb.Append("arrowCount").Append(":").Append(arrowCount.ToString()).Append(", ");
        sb.Append("}");
        return sb.ToString();
    }
};
}
