/*
 * Carries a list of exchange plates together with a long refresh time in milliseconds. The body is
 * the long, then a short count, then each Fruit_ExchangePlate behind a 4-byte length, so the
 * reader can step over each plate by its length. Sizes depend on the current plates and on each
 * plate's own GetBufSize, so they must be taken after the list is complete. makeFullPackage puts
 * the 207/7 order bytes first.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Hotfix.GS2GC.p207_FruitOp{
using Hotfix.HotfixCommon;
public class GS2GC_207_007_RetExchangePlateList : ALBasicProtocolPack._IALProtocolStructure {
	
	
	private long time2RefreshMs;
	/// <summary>
	/// The default constructor creates this list empty. The other constructor stores the caller's
	/// list as is, so later adds modify it, and a null list makes sizing, writing and adding throw.
	/// </summary>
	private List<Fruit_ExchangePlate> exchangePlates;
	public GS2GC_207_007_RetExchangePlateList() {
		time2RefreshMs = 0;
		exchangePlates = new List<Fruit_ExchangePlate>();
	}
	public GS2GC_207_007_RetExchangePlateList(long _time2RefreshMs, List<Fruit_ExchangePlate> _exchangePlates) {
		this.time2RefreshMs = _time2RefreshMs;
		this.exchangePlates = _exchangePlates;
	}
	public byte getMainOrder() {
		return 207;
	}
	public byte getSubOrder() {
		return 7;
	}
	public long getTime2RefreshMs() {
		return time2RefreshMs;
	}
	public void setTime2RefreshMs(long _time2RefreshMs) {
		this.time2RefreshMs = _time2RefreshMs;
	}
	public List<Fruit_ExchangePlate> getExchangePlates() {
		return exchangePlates;
	}
	public void addExchangePlates(Fruit_ExchangePlate _exchangePlates) {
		exchangePlates.Add(_exchangePlates);
	}
	/// <summary>
	/// Counts 8 for the time, 2 for the count, then 4 plus the body of each plate. With no plates
	/// the body is 10 bytes.
	/// </summary>
	public int GetBufSize() {
		int nRetIndex = 0;
		nRetIndex += 8;
		nRetIndex += 2;
		for(int i = 0; i < exchangePlates.Count; i++) {
			nRetIndex += 4;
			nRetIndex += exchangePlates[i].GetBufSize();
		}
		return nRetIndex;
	}
	/// <summary>
	/// Starts at 10, the two order bytes plus the 8-byte time, then adds the same count and
	/// per-plate sizes, so it always equals GetBufSize + 2.
	/// </summary>
	public int GetFullPackBufSize() {
		int nRetIndex = 10;
		nRetIndex += 2;
		for(int i = 0; i < exchangePlates.Count; i++) {
			nRetIndex += 4;
			nRetIndex += exchangePlates[i].GetBufSize();
		}
		return nRetIndex;
	}
	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		time2RefreshMs = _buf.getLong();
		// If the bound is reached after the time, the whole list is skipped and exchangePlates
		// keeps its existing entries.
		if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		var _size_exchangePlates = _buf.getShort();
		// New plates are appended to any already in exchangePlates, so reading twice into one
		// instance duplicates the list.
		for(int _idx_exchangePlates = 0; _idx_exchangePlates < _size_exchangePlates; _idx_exchangePlates++) {
			Fruit_ExchangePlate _value = new Fruit_ExchangePlate();
			// Each plate's own length. The plate's read is bounded by the current position plus
			// this length.
			int _item_length = _buf.getInt();
			int _current_pos = _buf.getCurPos();
			_value.ReadUnzipBuf(_buf, _current_pos + _item_length); 
			// Moves to the end the prefix gives, so an item read that stops early cannot misalign
			// the next plate.
			_buf.setPosition(_current_pos + _item_length); 
			exchangePlates.Add(_value);
		}
	}
	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
		_buf.putLong(time2RefreshMs);
		// The plate count must fit in a short, or the cast truncates it and the reader sees a
		// different count.
		_buf.putShort((short)exchangePlates.Count);
		for(int i = 0; i < exchangePlates.Count; i++) {
			_buf.putInt(exchangePlates[i].GetBufSize());
			exchangePlates[i].PutUnzipBuf(_buf);
		}
	}
	public byte[] makeFullPackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buf.put((byte)207);
		buf.put((byte)7);
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
		if(null == _recBuf) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)7);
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
		sb.Append("time2RefreshMs").Append(":").Append(time2RefreshMs.ToString()).Append(", ");
		sb.Append("exchangePlates").Append(":").Append(exchangePlates.ToString()).Append(", ");
		sb.Append("}");
		return sb.ToString();
	}
}
}
