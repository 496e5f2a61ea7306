/*
 * Carries one integer, the help count, and converts it to and from an ALProtocolBuf under main
 * order 204 and sub order 62. Every write goes through PutUnzipBuf and every read through
 * ReadUnzipBuf. The makeFullPackage forms put the two order bytes before the body, while
 * makePackage writes only the body.
 */
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleOp {
  public class GS2GC_204_062_OnReceivedHelpNumChged : _IALProtocolStructure {

    /**
    * 坑位帮助次数
    */
    private int helpNum;

    public GS2GC_204_062_OnReceivedHelpNumChged () {
      this.helpNum = 0;
    }

    public GS2GC_204_062_OnReceivedHelpNumChged (int _helpNum) {
      this.helpNum = _helpNum;
    }

    public byte getMainOrder () {
      return (byte)204;
    }

    public byte getSubOrder () {
      return (byte)62;
    }


    public int getHelpNum () {
      return helpNum;
    }

    public void setHelpNum (int _helpNum) {
      this.helpNum = _helpNum;
    }

    public int GetBufSize () {
      int total = 0;
      // The body is a single int of 4 bytes, so a full package with its two order bytes is 6
      // bytes.
      total += 4;
      return total;
    }

    public int GetFullPackBufSize () {
      return GetBufSize() + 2;
    }

    public void ReadUnzipBuf (ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
      // A positive _finalPos marks where this structure's data ends; if the cursor has already
      // reached it, helpNum keeps its earlier value. readPackage passes -1, which skips this
      // check.
      if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
        return;
      }
      helpNum = _buf.getInt();
    }

    public void PutUnzipBuf (ALBasicProtocolPack.ALProtocolBuf _buf) {
      // 坑位帮助次数
      _buf.putInt(this.helpNum);
    }

    public byte[] makeFullPackage () {
      // The buffer is sized for the two order bytes plus the body, which are written in that
      // order.
      ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate ( GetBufSize()+2);
      buf.put ( (byte) 204);
      buf.put ( (byte) 62);

      PutUnzipBuf(buf);

      return buf.getBuf();
    }

    public void makeFullPackage (ALBasicProtocolPack.ALProtocolBuf _recBuf) {
      if(_recBuf == null) {
        return;
      }
      // Header and body are appended at the buffer's current position, and a null buffer is
      // ignored.
      _recBuf.put ( (byte) 204);
      _recBuf.put ( (byte) 62);

      PutUnzipBuf(_recBuf);
    }

    public byte[] makePackage () {
      ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate ( GetBufSize());
      PutUnzipBuf(buf);
      return buf.getBuf();
    }

    public void readPackage (byte[] _buf) {
      ALBasicProtocolPack.ALProtocolBuf buf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
      ReadUnzipBuf(buf, -1);
    }

    public void readPackage (ALBasicProtocolPack.ALProtocolBuf _buf) {
      ReadUnzipBuf(_buf, -1);
    }

    public override string ToString () {
      StringBuilder sb = new StringBuilder ();
      sb.Append('{');
      sb.Append("helpNum:" + helpNum.ToString () + ", ");
      sb.Append('}');
      return sb.ToString ();
    }
  }
}
