/*
 * Carries the reply to a plate exchange, an error code and a plate id, and serializes them as two
 * ints in a fixed order. makeFullPackage prefixes the 207/3 order bytes. makePackage and
 * readPackage handle the body alone, and readPackage reads it without a bound.
 */
using System;
using System.Text;

namespace Hotfix.GS2GC.p207_FruitOp{
public class GS2GC_207_003_RetExchangePlate : ALBasicProtocolPack._IALProtocolStructure {
	
	
	private int errCode;
	private int plateId;
	public GS2GC_207_003_RetExchangePlate() {
		errCode = 0;
		plateId = 0;
	}
	public GS2GC_207_003_RetExchangePlate(int _errCode, int _plateId) {
		this.errCode = _errCode;
		this.plateId = _plateId;
	}
	public byte getMainOrder() {
		return 207;
	}
	public byte getSubOrder() {
		return 3;
	}
	public int getErrCode() {
		return errCode;
	}
	public void setErrCode(int _errCode) {
		this.errCode = _errCode;
	}
	public int getPlateId() {
		return plateId;
	}
	public void setPlateId(int _plateId) {
		this.plateId = _plateId;
	}
	/// <summary>
	/// Two 4-byte ints make 8 bytes, or 10 once GetFullPackBufSize adds the header.
	/// </summary>
	public int GetBufSize() {
		return 8;
	}
	public int GetFullPackBufSize() {
		return 10;
	}
	/// <summary>
	/// If the bound is reached right after errCode, plateId keeps its prior value instead of being
	/// read from past the nested item.
	/// </summary>
	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		errCode = _buf.getInt();
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		plateId = _buf.getInt();
	}
	/// <summary>
	/// The order must match ReadUnzipBuf: errCode first, then plateId.
	/// </summary>
	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
		_buf.putInt(errCode);
		_buf.putInt(plateId);
	}
	public byte[] makeFullPackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buf.put((byte)207);
		buf.put((byte)3);
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
		if(null == _recBuf) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)3);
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
		sb.Append("plateId").Append(":").Append(plateId.ToString()).Append(", ");
		sb.Append("}");
		return sb.ToString();
	}
}
}
