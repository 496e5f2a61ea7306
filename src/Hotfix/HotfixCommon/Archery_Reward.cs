/*
 * Holds one archery reward record, made of a stage id, a list of item infos and an open count, and
 * turns it into ALProtocolBuf bytes and back. PutUnzipBuf writes the fields in a fixed order and
 * ReadUnzipBuf reads them in that same order, so the two must be changed together. GetBufSize
 * sizes the buffers that makePackage and makeFullPackage allocate; the full package puts two zero
 * bytes ahead of the body.
 */
using System;
using System.Collections.Generic;
using ALBasicProtocolPack;
using Hotfix.GS2GC.p209_ArcheryOp;

namespace Hotfix.HotfixCommon {
	public class Archery_Reward : _IALProtocolStructure {

		private long stageId;

		private List<Common.Common_ItemInfo> itemList;

		private int openCount;

		public Archery_Reward() {
			stageId = 0;
			itemList = new List<Common.Common_ItemInfo>();
			openCount = 0;
		}

		/// <summary>
		/// Stores the caller's list reference, not a copy, so the list is shared with the caller; a
		/// null list makes GetBufSize and PutUnzipBuf throw.
		/// </summary>
		public Archery_Reward(long _stageId, List<Common.Common_ItemInfo> _itemList, int _openCount) {
			this.stageId = _stageId;
			this.itemList = _itemList;
			this.openCount = _openCount;
		}

		public byte getMainOrder() {
			return 0;
		}

		public byte getSubOrder() {
			return 0;
		}

		public long getStageId() {
			return this.stageId;
		}

		public void setStageId(long _stageId) {
			this.stageId = _stageId;
		}

		public List<Common.Common_ItemInfo> getItemList() {
			return this.itemList;
		}

		public void addItemList(Common.Common_ItemInfo _itemList) {
			this.itemList.Add(_itemList);
		}

		public int getOpenCount() {
			return this.openCount;
		}

		public void setOpenCount(int _openCount) {
			this.openCount = _openCount;
		}

		/// <summary>
		/// Sizes the body as 8 bytes for stageId, 2 for the count, 24 per item and 4 for openCount.
		/// Two items give 8 + 2 + 48 + 4 = 62 bytes, and 64 for the full package.
		/// </summary>
		public int GetBufSize() {
			return 
				+ 8 // stageId 的长度
				+ 2+ this.itemList.Count * 24 // itemList 的长度
				+ 4 // openCount 的长度
			;
		}

		public int GetFullPackBufSize() {return 2 + GetBufSize();}

		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
			// A positive _finalPos bounds the read, and fields past it keep their current values;
			// readPackage passes -1, so there every field is read.
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
				return;
			}
			stageId = _buf.getLong();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
				return;
			}
			short itemListSize = _buf.getShort();
			for (int itemListIter = 0; itemListIter < itemListSize; itemListIter++)
			{
				Common.Common_ItemInfo tmp3 = new Common.Common_ItemInfo();
				// Each item is preceded by its byte length. After reading the item within that
				// bound, the position is forced to its end, so bytes the item left unread are
				// skipped and the next item stays aligned.
				int tmp3k = _buf.getInt();
				int tmp3p = _buf.getCurPos();
				tmp3.ReadUnzipBuf(_buf, tmp3p + tmp3k);
				_buf.setPosition(tmp3p + tmp3k);
				// Items are appended, so reading into an object that already holds items keeps the
				// old ones ahead of the new.
				itemList.Add(tmp3);
			}
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
				return;
			}
			openCount = _buf.getInt();
		}

		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
			_buf.putLong(stageId);
			// The cast to short makes a count above 32767 negative, and ReadUnzipBuf's loop then
			// reads zero items.
			_buf.putShort((short) itemList.Count);
			for (int itemListIter = 0; itemListIter < itemList.Count; itemListIter++)
			{
				_buf.putInt(itemList[itemListIter].GetBufSize());
				itemList[itemListIter].PutUnzipBuf(_buf);
			}
			_buf.putInt(openCount);
		}

		public byte[] makeFullPackage() {
			ALBasicProtocolPack.ALProtocolBuf recBuf = ALBasicProtocolPack.ALProtocolBuf.allocate( GetBufSize() + 2);
			recBuf.put((byte) 0);
			recBuf.put((byte) 0);
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
			// A null buffer returns without writing anything.
			if (_recBuf == null) {return;}
			_recBuf.put((byte) 0);
			_recBuf.put((byte) 0);
			PutUnzipBuf(_recBuf);
		}

		public byte[] makePackage() {
			ALBasicProtocolPack.ALProtocolBuf recBuf = ALBasicProtocolPack.ALProtocolBuf.allocate( GetBufSize() );
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		public void readPackage(byte[] _buf) {
			ALBasicProtocolPack.ALProtocolBuf recBuf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
			ReadUnzipBuf(recBuf, -1);
		}

		public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf) {
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString(){
			System.Text.StringBuilder tmpSB = new System.Text.StringBuilder();
			tmpSB.Append("{");
			tmpSB.Append("stageId").Append(":").Append(stageId.ToString()).Append(", ");
			tmpSB.Append("itemList").Append(":").Append(itemList.ToString()).Append(", ");
			tmpSB.Append("openCount").Append(":").Append(openCount.ToString()).Append(", ");
			tmpSB.Append("}");

			return tmpSB.ToString();
		}
	}
} // end namespace Hotfix.HotfixCommon
