/*
 * Describes one gift entry: an int id, two long times, a taken flag and a list of
 * Common.Common_ItemInfo, with conversion to and from ALProtocolBuf bytes. The fixed fields are
 * written first in declaration order, with the flag as a single byte. The item list follows as a
 * 2-byte count and length-prefixed item bodies. ReadUnzipBuf mirrors that order and can stop early
 * at a given end position. The list readers in OnTimeGift_AllInfo rely on that bound when they
 * load each section.
 */
namespace Hotfix.HotfixCommon
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	
	/// <summary>
	/// MH xxÇÃ¿©
	/// </summary>
	public class OnTimeGift_Section : ALBasicProtocolPack._IALProtocolStructure
	{
		//ÊÇÊ²Ã´Àñ°ü
		private int id;

		//Æð¹Ø¿ªÊ¼Ê±¼ä(¹ýÆÚÊ±¼ä¿ÉÒÔ¸ù¾Ý²ßÅäºÍ¸Ã×é¹ý¼¸ºóµÄÎ»ÖÃ»ñÈ¡)
		private long time2StartMs;

		//Æø¹Ø½áÊøÊ±¼ä(¹ýÆÚÊ±¼ä¿ÉÒÔ¸ù¾Ý²ßÅäºÍ¸Ã×é¹ý¼¸ºóµÄÎ»ÖÃ»ñÈ¡)
		private long time2EndMs;

		//ÊÇ·ñÁìÈ¡¹ý¸ÃÀñ°ü
		private bool hasTakeReward;

		//·¢·ÅµÄÎïÆ·ÁÐ±í
		private List<Common.Common_ItemInfo> itemList;

		public OnTimeGift_Section()
		{
			id = 0;
			time2StartMs = 0;
			time2EndMs = 0;
			hasTakeReward = false;
			itemList = new List<Common.Common_ItemInfo>();
		}

		/// <summary>
		/// The item list is kept by reference. A null list makes GetBufSize and PutUnzipBuf throw
		/// when they read Count.
		/// </summary>
		public OnTimeGift_Section(int _id, long _time2StartMs, long _time2EndMs, bool _hasTakeReward, List<Common.Common_ItemInfo> _itemList)
		{
			this.id = _id;
			this.time2StartMs = _time2StartMs;
			this.time2EndMs = _time2EndMs;
			this.hasTakeReward = _hasTakeReward;
			this.itemList = _itemList;
		}

		public byte getMainOrder()
		{
			return 0;
		}

		public byte getSubOrder()
		{
			return 0;
		}


		public int getId()
		{
			return id;
		}

		public void setId(int _id)
		{
			id = _id;
		}
		public long getTime2StartMs()
		{
			return time2StartMs;
		}

		public void setTime2StartMs(long _time2StartMs)
		{
			time2StartMs = _time2StartMs;
		}
		public long getTime2EndMs()
		{
			return time2EndMs;
		}

		public void setTime2EndMs(long _time2EndMs)
		{
			time2EndMs = _time2EndMs;
		}
		public bool getHasTakeReward()
		{
			return hasTakeReward;
		}

		public void setHasTakeReward(bool _hasTakeReward)
		{
			hasTakeReward = _hasTakeReward;
		}

		public List<Common.Common_ItemInfo> getItemList()
		{
			return itemList;
		}

		public void addItemList(Common.Common_ItemInfo _itemList)
		{
			itemList.Add(_itemList);
		}

		public int GetBufSize()
		{
			// The fixed part is 4 + 8 + 8 + 1 + 2 = 23 bytes. Each item adds 24, which covers the
			// 4-byte length prefix PutUnzipBuf writes plus the item body, so this matches the
			// bytes written only while every item's GetBufSize is 20. Two items give 23 + 48 = 71.
			return 0
				 + 4
				 + 8
				 + 8
				 + 1
				 + 2
				 + itemList.Count * 24
				;
		}
		
		/// <summary>
		/// È¡°ü³å´óÐ¡
		/// </summary>
		public int GetFullPackBufSize()
		{
			return 0
				 + 1 + 1
				 + GetBufSize();
		}

		/// <summary>
		/// ½âÑ¹»º³åÇø
		/// </summary>
		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf,int _finalPos)
		{
			// Each field is guarded by the end check. A record that stops after the two times
			// leaves hasTakeReward false and the item list empty when read into a new object.
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			id = _buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			time2StartMs = _buf.getLong();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			time2EndMs = _buf.getLong();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			// Any non-zero byte reads as true. PutUnzipBuf writes only 1 or 0.
			hasTakeReward = (_buf.get() != 0);
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			short tmpitemListCount = _buf.getShort();
			for(int i=0; i<tmpitemListCount; ++i)
			{
				Common.Common_ItemInfo tmpitemList = new Common.Common_ItemInfo();
				// Each item's length prefix bounds its read and sets where the position goes
				// afterwards, so items carrying more bytes than Common_ItemInfo reads are skipped.
				int tmpitemListLen = _buf.getInt();
				int tmpitemListLastPos = _buf.getCurPos();
				tmpitemList.ReadUnzipBuf(_buf,tmpitemListLastPos + tmpitemListLen);
				_buf.setPosition(tmpitemListLastPos + tmpitemListLen);
				itemList.Add(tmpitemList);
			}
		}

		/// <summary>
		/// Ñ¹Ëõ»º³åÇø
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
		{
			_buf.putInt(id);
			_buf.putLong(time2StartMs);
			_buf.putLong(time2EndMs);
			// The flag takes one byte, matching the 1 counted in GetBufSize.
			_buf.put(hasTakeReward ? (byte)1 : (byte)0);
			_buf.putShort((short)itemList.Count);
			for(int i=0, len=itemList.Count; i<len; ++i)
			{
				_buf.putInt(itemList[i].GetBufSize());
				itemList[i].PutUnzipBuf(_buf);
			}
		}

		/// <summary>
		/// Éú³ÉÍêÕûÐ­Òé°ü(°üÍ·+Ìå)
		/// </summary>
		public byte[] makeFullPackage()
		{
			ALBasicProtocolPack.ALProtocolBuf tmpBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetFullPackBufSize());
			tmpBuf.put((byte)getMainOrder());
			tmpBuf.put((byte)getSubOrder());
			PutUnzipBuf(tmpBuf);
			return tmpBuf.getBuf();
		}

		public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
		{
			if(_recBuf == null) return;
			_recBuf.put((byte)getMainOrder());
			_recBuf.put((byte)getSubOrder());
			PutUnzipBuf(_recBuf);
		}

		/// <summary>
		/// Éú³ÉÐ­ÒéÌå°ü
		/// </summary>
		public byte[] makePackage()
		{
			// makePackage gives the body alone, without the two order bytes, so its output is what
			// readPackage expects.
			ALBasicProtocolPack.ALProtocolBuf tmpBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(tmpBuf);
			return tmpBuf.getBuf();
		}

		/// <summary>
		/// class 2 stream from network
		/// </summary>
		public void readPackage(byte[] _buf)
		{
			ALBasicProtocolPack.ALProtocolBuf tmpBuf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
			ReadUnzipBuf(tmpBuf,-1);
		}

		/// <summary>
		/// class 2 stream from network
		/// </summary>
		public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
		{
			ReadUnzipBuf(_buf,-1);
		}

		/// <summary>
		/// data format to string
		/// </summary>
		public override string ToString()
		{
			StringBuilder tmpStringBuilder = new StringBuilder();
			tmpStringBuilder.Append("{");
			tmpStringBuilder.Append("id").Append(":").Append(id.ToString()).Append(", ");
			tmpStringBuilder.Append("time2StartMs").Append(":").Append(time2StartMs.ToString()).Append(", ");
			tmpStringBuilder.Append("time2EndMs").Append(":").Append(time2EndMs.ToString()).Append(", ");
			tmpStringBuilder.Append("hasTakeReward").Append(":").Append(hasTakeReward.ToString()).Append(", ");
			tmpStringBuilder.Append("itemList").Append(":").Append(itemList.ToString()).Append(", ");
			tmpStringBuilder.Append("}");
			return tmpStringBuilder.ToString();
		}
	}
}
