/*
 * Carries only the error code of a sell reply, written as a single int after the 207/6 order bytes
 * in a full package.
 */
using System;
using System.Text;

namespace Hotfix.GS2GC.p207_FruitOp{
public class GS2GC_207_006_RetSellFruit : ALBasicProtocolPack._IALProtocolStructure {
	
	
	private int errCode;
	public GS2GC_207_006_RetSellFruit() {
		errCode = 0;
	}
	public GS2GC_207_006_RetSellFruit(int _errCode) {
		this.errCode = _errCode;
	}
	public byte getMainOrder() {
		return 207;
	}
	public byte getSubOrder() {
		return 6;
	}
	public int getErrCode() {
		return errCode;
	}
	public void setErrCode(int _errCode) {
		this.errCode = _errCode;
	}
	/// <summary>
	/// One int is 4 bytes, or 6 with the header.
	/// </summary>
	public int GetBufSize() {
		return 4;
	}
	public int GetFullPackBufSize() {
		return 6;
	}
	/// <summary>
	/// If a positive bound is already reached, errCode is left unchanged. With -1 it is always
	/// read.
	/// </summary>
	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		errCode = _buf.getInt();
	}
	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
		_buf.putInt(errCode);
	}
	/// <summary>
	/// Allocates 6 bytes: the two order bytes followed by the 4-byte errCode.
	/// </summary>
	public byte[] makeFullPackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buf.put((byte)207);
		buf.put((byte)6);
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	/// <summary>
	/// Writes at the caller buffer's position. A null buffer produces no error and no output.
	/// </summary>
	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
		if(null == _recBuf) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)6);
		PutUnzipBuf(_recBuf);
	}
	public byte[] makePackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	public void readPackage(byte[] _buf) {
		ALBasicProtocolPack.ALProtocolBuf buf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
		ReadUnzipBuf(buf, -1);
	}
	public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf) {
		ReadUnzipBuf(_buf, -1);
	}
	public override String ToString() {
		StringBuilder sb = new StringBuilder();
		sb.Append("{");
		sb.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
		sb.Append("}");
		return sb.ToString();
	}
}
}
