/*
 * Carries the reply to a buy: an error code, the bought shop item's long id and a remaining count.
 * The three fields travel in a fixed int, long, int order that PutUnzipBuf and ReadUnzipBuf share.
 * makeFullPackage writes the 207/5 order bytes before the body.
 */
using System;
using System.Text;

namespace Hotfix.GS2GC.p207_FruitOp{
public class GS2GC_207_005_RetBuyFruit : ALBasicProtocolPack._IALProtocolStructure {
	
	
	private int errCode;
	private long shopItemId;
	private int leftCount;
	public GS2GC_207_005_RetBuyFruit() {
		errCode = 0;
		shopItemId = 0;
		leftCount = 0;
	}
	public GS2GC_207_005_RetBuyFruit(int _errCode, long _shopItemId, int _leftCount) {
		this.errCode = _errCode;
		this.shopItemId = _shopItemId;
		this.leftCount = _leftCount;
	}
	public byte getMainOrder() {
		return 207;
	}
	public byte getSubOrder() {
		return 5;
	}
	public int getErrCode() {
		return errCode;
	}
	public void setErrCode(int _errCode) {
		this.errCode = _errCode;
	}
	public long getShopItemId() {
		return shopItemId;
	}
	public void setShopItemId(long _shopItemId) {
		this.shopItemId = _shopItemId;
	}
	public int getLeftCount() {
		return leftCount;
	}
	public void setLeftCount(int _leftCount) {
		this.leftCount = _leftCount;
	}
	/// <summary>
	/// 4 + 8 + 4 = 16 bytes. GetFullPackBufSize adds the 2 header bytes for 18.
	/// </summary>
	public int GetBufSize() {
		return 16;
	}
	public int GetFullPackBufSize() {
		return 18;
	}
	/// <summary>
	/// A positive _finalPos can stop the read after errCode or after shopItemId, leaving the later
	/// fields as they were. readPackage passes -1, so all three are read.
	/// </summary>
	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		errCode = _buf.getInt();
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		shopItemId = _buf.getLong();
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		leftCount = _buf.getInt();
	}
	/// <summary>
	/// The long sits between the two ints, so reordering here without also changing ReadUnzipBuf
	/// would shift every later field.
	/// </summary>
	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
		_buf.putInt(errCode);
		_buf.putLong(shopItemId);
		_buf.putInt(leftCount);
	}
	public byte[] makeFullPackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buf.put((byte)207);
		buf.put((byte)5);
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
		if(null == _recBuf) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)5);
		PutUnzipBuf(_recBuf);
	}
	/// <summary>
	/// Writes the body only, with no order bytes, so the reader has to know the type already to
	/// parse it.
	/// </summary>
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
		sb.Append("shopItemId").Append(":").Append(shopItemId.ToString()).Append(", ");
		sb.Append("leftCount").Append(":").Append(leftCount.ToString()).Append(", ");
		sb.Append("}");
		return sb.ToString();
	}
}
}
