/*
 * Carries a list of Fruit_shopItem entries and serializes it as a short count followed by
 * length-prefixed items. Sizes come from the current items rather than a constant, so GetBufSize
 * must be called after the list is final and before allocation. Each item's 4-byte length lets the
 * reader jump to the next item whatever that item's own read consumes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Hotfix.GS2GC.p207_FruitOp{
using Hotfix.HotfixCommon;
public class GS2GC_207_004_RetShopItemList : ALBasicProtocolPack._IALProtocolStructure {
	
	
	/// <summary>
	/// The default constructor starts this list empty. The other constructor keeps the caller's
	/// list itself, so later adds change that list too, and a null list makes every size, write and
	/// add call throw.
	/// </summary>
	private List<Fruit_shopItem> itemList;
	public GS2GC_207_004_RetShopItemList() {
		itemList = new List<Fruit_shopItem>();
	}
	public GS2GC_207_004_RetShopItemList(List<Fruit_shopItem> _itemList) {
		this.itemList = _itemList;
	}
	public byte getMainOrder() {
		return 207;
	}
	public byte getSubOrder() {
		return 4;
	}
	public List<Fruit_shopItem> getItemList() {
		return itemList;
	}
	public void addItemList(Fruit_shopItem _itemList) {
		itemList.Add(_itemList);
	}
	/// <summary>
	/// Counts 2 bytes for the count, then 4 for each length prefix plus that item's body. For
	/// example, two items of 10 bytes give 2 + 14 + 14 = 30.
	/// </summary>
	public int GetBufSize() {
		int nRetIndex = 0;
		nRetIndex += 2;
		for(int i = 0; i < itemList.Count; i++) {
			nRetIndex += 4;
			nRetIndex += itemList[i].GetBufSize();
		}
		return nRetIndex;
	}
	public int GetFullPackBufSize() {
		int nRetIndex = 2;
		nRetIndex += 2;
		for(int i = 0; i < itemList.Count; i++) {
			nRetIndex += 4;
			nRetIndex += itemList[i].GetBufSize();
		}
		return nRetIndex;
	}
	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		// Items are appended to whatever itemList already holds, so reading into a used instance
		// keeps the old entries.
		var _size_itemList = _buf.getShort();
		for(int _idx_itemList = 0; _idx_itemList < _size_itemList; _idx_itemList++) {
			Fruit_shopItem _value = new Fruit_shopItem();
			int _item_length = _buf.getInt();
			int _current_pos = _buf.getCurPos();
			_value.ReadUnzipBuf(_buf, _current_pos + _item_length); 
			// Moves to the end the length prefix gives, so the cursor lands on the next item even
			// if this item's read took fewer bytes.
			_buf.setPosition(_current_pos + _item_length); 
			itemList.Add(_value);
		}
	}
	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
		// The count must fit in a short. The cast would truncate a larger count, and the reader
		// would then see a different number.
		_buf.putShort((short)itemList.Count);
		for(int i = 0; i < itemList.Count; i++) {
			_buf.putInt(itemList[i].GetBufSize());
			itemList[i].PutUnzipBuf(_buf);
		}
	}
	public byte[] makeFullPackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buf.put((byte)207);
		buf.put((byte)4);
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
		if(null == _recBuf) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)4);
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
		sb.Append("itemList").Append(":").Append(itemList.ToString()).Append(", ");
		sb.Append("}");
		return sb.ToString();
	}
}
}
