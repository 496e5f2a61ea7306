/*
 * Carries one Fruit_Num as a nested, length-prefixed item behind the 207/50 order bytes.
 * PutUnzipBuf writes the item's size and then its body. ReadUnzipBuf uses that size both to bound
 * the nested read and to move past it.
 */
using System;
using System.Text;

namespace Hotfix.GS2GC.p207_FruitOp{
using Hotfix.HotfixCommon;
public class GS2GC_207_050_OnUpdateOneFruit : ALBasicProtocolPack._IALProtocolStructure {
	
	
	/// <summary>
	/// The default constructor creates this object so ReadUnzipBuf has something to fill. The other
	/// constructor and setFruit store the given object, and a null one would make writing, reading
	/// and ToString throw.
	/// </summary>
	private Fruit_Num fruit;
	public GS2GC_207_050_OnUpdateOneFruit() {
		fruit = new Fruit_Num();
	}
	public GS2GC_207_050_OnUpdateOneFruit(Fruit_Num _fruit) {
		this.fruit = _fruit;
	}
	public byte getMainOrder() {
		return 207;
	}
	public byte getSubOrder() {
		return 50;
	}
	public Fruit_Num getFruit() {
		return fruit;
	}
	public void setFruit(Fruit_Num _fruit) {
		this.fruit = _fruit;
	}
	/// <summary>
	/// Fixed at 12: the 4-byte length prefix plus the Fruit_Num body. It stays correct only while
	/// that body's GetBufSize is 8.
	/// </summary>
	public int GetBufSize() {
		return 12;
	}
	public int GetFullPackBufSize() {
		return 14;
	}
	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		int _item_length = _buf.getInt();
		int _current_pos = _buf.getCurPos();
		// The nested read stops at the item's end, so fields beyond the prefix length keep their
		// current values.
		fruit.ReadUnzipBuf(_buf, _current_pos + _item_length); 
		// Moves to the end the prefix gives, so any bytes the item did not read do not shift later
		// reads.
		_buf.setPosition(_current_pos + _item_length); 
	}
	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
		_buf.putInt(fruit.GetBufSize());
		fruit.PutUnzipBuf(_buf);
	}
	public byte[] makeFullPackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buf.put((byte)207);
		buf.put((byte)50);
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
		if(null == _recBuf) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)50);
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
		sb.Append("fruit").Append(":").Append(fruit.ToString()).Append(", ");
		sb.Append("}");
		return sb.ToString();
	}
}
}
