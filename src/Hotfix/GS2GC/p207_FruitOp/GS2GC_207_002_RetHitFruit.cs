/*
 * Holds the server's reply to a fruit hit: an error code, two hit counters, a score gain and a
 * long serial. It converts these to and from the ALBasicProtocolPack buffer type. PutUnzipBuf and
 * ReadUnzipBuf fix the field order that every make and read method shares. makeFullPackage puts
 * the 207/2 order bytes in front of the body, while makePackage writes the body alone. The fixed
 * sizes below hold only while the fields stay four ints and one long.
 */
using System;
using System.Text;

namespace Hotfix.GS2GC.p207_FruitOp{
public class GS2GC_207_002_RetHitFruit : ALBasicProtocolPack._IALProtocolStructure {
	
	
	private int errCode;
	private int continueHitNum;
	private int curHitNum;
	private int gainScore;
	private long serial;
	public GS2GC_207_002_RetHitFruit() {
		errCode = 0;
		continueHitNum = 0;
		curHitNum = 0;
		gainScore = 0;
		serial = 0;
	}
	public GS2GC_207_002_RetHitFruit(int _errCode, int _continueHitNum, int _curHitNum, int _gainScore, long _serial) {
		this.errCode = _errCode;
		continueHitNum = _continueHitNum;
		curHitNum = _curHitNum;
		gainScore = _gainScore;
		this.serial = _serial;
	}
	public byte getMainOrder() {
		return 207;
	}
	public byte getSubOrder() {
		return 2;
	}
	public int getErrCode() {
		return errCode;
	}
	public void setErrCode(int _errCode) {
		this.errCode = _errCode;
	}
	public int getContinueHitNum() {
		return continueHitNum;
	}
	public void setContinueHitNum(int _continueHitNum) {
		continueHitNum = _continueHitNum;
	}
	public int getCurHitNum() {
		return curHitNum;
	}
	public void setCurHitNum(int _curHitNum) {
		curHitNum = _curHitNum;
	}
	public int getGainScore() {
		return gainScore;
	}
	public void setGainScore(int _gainScore) {
		gainScore = _gainScore;
	}
	public long getSerial() {
		return serial;
	}
	public void setSerial(long _serial) {
		this.serial = _serial;
	}
	/// <summary>
	/// Body size: four 4-byte ints plus one 8-byte long give 16 + 8 = 24. It must change with any
	/// field added to PutUnzipBuf.
	/// </summary>
	public int GetBufSize() {
		return 24;
	}
	/// <summary>
	/// The 24-byte body plus the two order bytes makes 26.
	/// </summary>
	public int GetFullPackBufSize() {
		return 26;
	}
	/// <summary>
	/// Reads fields in the same order PutUnzipBuf writes them. A positive _finalPos bounds a nested
	/// read: once the cursor reaches it, the remaining fields are skipped and keep their current
	/// values, so a shorter payload still parses. readPackage passes -1, which reads all five.
	/// </summary>
	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		errCode = _buf.getInt();
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		continueHitNum = _buf.getInt();
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		curHitNum = _buf.getInt();
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		gainScore = _buf.getInt();
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		serial = _buf.getLong();
	}
	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
		_buf.putInt(errCode);
		_buf.putInt(continueHitNum);
		_buf.putInt(curHitNum);
		_buf.putInt(gainScore);
		_buf.putLong(serial);
	}
	/// <summary>
	/// Allocates exactly the body plus two header bytes, so the header must be written before
	/// PutUnzipBuf fills the rest.
	/// </summary>
	public byte[] makeFullPackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buf.put((byte)207);
		buf.put((byte)2);
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	/// <summary>
	/// Appends the header and body at the caller buffer's current position, and writes nothing if
	/// the buffer is null. The caller must leave room for GetFullPackBufSize bytes.
	/// </summary>
	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
		if(null == _recBuf) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)2);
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
		sb.Append("continueHitNum").Append(":").Append(continueHitNum.ToString()).Append(", ");
		sb.Append("curHitNum").Append(":").Append(curHitNum.ToString()).Append(", ");
		sb.Append("gainScore").Append(":").Append(gainScore.ToString()).Append(", ");
		sb.Append("serial").Append(":").Append(serial.ToString()).Append(", ");
		sb.Append("}");
		return sb.ToString();
	}
}
}
