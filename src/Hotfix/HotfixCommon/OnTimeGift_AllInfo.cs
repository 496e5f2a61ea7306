/*
 * Carries two lists of OnTimeGift_Section records with a long value between them, and converts the
 * whole set to and from ALProtocolBuf bytes. The wire order is the first list, then the long, then
 * the second list. Each list is a 2-byte count followed by elements that each carry a 4-byte
 * length prefix. Unlike the fixed-size records, GetBufSize here walks both lists and asks every
 * element for its own size, because a section's size depends on how many items it holds.
 * ReadUnzipBuf appends into the existing lists, so a freshly built object is the expected target.
 */
namespace Hotfix.HotfixCommon
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	
	/// <summary>
	/// MH xxÇÃ¿©
	/// </summary>
	public class OnTimeGift_AllInfo : ALBasicProtocolPack._IALProtocolStructure
	{
		//ÓÐÃ»ÓÐÊ¹ÓÃµÄÀñ°ü (·þÎñÆ÷²»ÄÜÕÒµ½µÄ¾ÍÊÇÃ»ÓÐÊ¹ÓÃµÄ£¬Ê¹ÓÃµÄ·þÎñÆ÷Ò»Ð©ÐÅÏ¢¿ÉÒÔ²éµ½)
		private List<Hotfix.HotfixCommon.OnTimeGift_Section> sectionList;

		//ÏÂÒ»ÌìºÅ¸ÃÁ©ÌìÈÕÁý¿ªÊ¼Ê±¼ä£¬µ¥Î»£ºÃ¿ÃëÃ»
		private long time2NextDay;

		//ÏÂÒ»ÌìµÄÀñ°ü
		private List<Hotfix.HotfixCommon.OnTimeGift_Section> nextDaySectionList;

		public OnTimeGift_AllInfo()
		{
			sectionList = new List<Hotfix.HotfixCommon.OnTimeGift_Section>();
			time2NextDay = 0;
			nextDaySectionList = new List<Hotfix.HotfixCommon.OnTimeGift_Section>();
		}

		/// <summary>
		/// The lists are kept by reference. Passing null for either makes GetBufSize and
		/// PutUnzipBuf throw when they read Count.
		/// </summary>
		public OnTimeGift_AllInfo(List<Hotfix.HotfixCommon.OnTimeGift_Section> _sectionList, long _time2NextDay, List<Hotfix.HotfixCommon.OnTimeGift_Section> _nextDaySectionList)
		{
			this.sectionList = _sectionList;
			this.time2NextDay = _time2NextDay;
			this.nextDaySectionList = _nextDaySectionList;
		}

		public byte getMainOrder()
		{
			return 0;
		}

		public byte getSubOrder()
		{
			return 0;
		}


		public List<Hotfix.HotfixCommon.OnTimeGift_Section> getSectionList()
		{
			return sectionList;
		}

		public void addSectionList(Hotfix.HotfixCommon.OnTimeGift_Section _sectionList)
		{
			sectionList.Add(_sectionList);
		}
		public long getTime2NextDay()
		{
			return time2NextDay;
		}

		public void setTime2NextDay(long _time2NextDay)
		{
			time2NextDay = _time2NextDay;
		}

		public List<Hotfix.HotfixCommon.OnTimeGift_Section> getNextDaySectionList()
		{
			return nextDaySectionList;
		}

		public void addNextDaySectionList(Hotfix.HotfixCommon.OnTimeGift_Section _nextDaySectionList)
		{
			nextDaySectionList.Add(_nextDaySectionList);
		}

		public int GetBufSize()
		{
			// Starts with the 8-byte long and the 2-byte count of the first list. Each element
			// then adds its 4-byte prefix and its own body size. With one empty section in each
			// list, each section is 23 bytes, so the total is 8 + 2 + 27 + 2 + 27 = 66.
			int tmpBufSize = 0;
			tmpBufSize += 8;
			tmpBufSize += 2;
			for(int i=0, len=sectionList.Count; i<len; ++i)
			{
				tmpBufSize += 4;
				tmpBufSize += sectionList[i].GetBufSize();
			}
			// Second 2-byte count, for the next-day list.
			tmpBufSize += 2;
			for(int i=0, len=nextDaySectionList.Count; i<len; ++i)
			{
				tmpBufSize += 4;
				tmpBufSize += nextDaySectionList[i].GetBufSize();
			}
			return tmpBufSize;
		}
		
		/// <summary>
		/// È¡°ü³å´óÐ¡
		/// </summary>
		public int GetFullPackBufSize()
		{
			int tmpBufSize = 0;
			// Two order bytes come before the body, so the example above becomes 68 bytes.
			tmpBufSize += 1 + 1;
			tmpBufSize += GetBufSize();
			return tmpBufSize;
		}

		/// <summary>
		/// ½âÑ¹»º³åÇø
		/// </summary>
		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf,int _finalPos)
		{
			// The _finalPos check sits only between the three top-level parts. Inside a list loop,
			// the count alone decides how many elements are read.
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			short tmpsectionListCount = _buf.getShort();
			for(int i=0; i<tmpsectionListCount; ++i)
			{
				Hotfix.HotfixCommon.OnTimeGift_Section tmpsectionList = new Hotfix.HotfixCommon.OnTimeGift_Section();
				int tmpsectionListLen = _buf.getInt();
				int tmpsectionListLastPos = _buf.getCurPos();
				tmpsectionList.ReadUnzipBuf(_buf,tmpsectionListLastPos + tmpsectionListLen);
				// Jumping to the element's recorded end keeps the position aligned for the next
				// element, or for the long that follows the list.
				_buf.setPosition(tmpsectionListLastPos + tmpsectionListLen);
				sectionList.Add(tmpsectionList);
			}
			// If the record ends after the first list, time2NextDay and the second list keep their
			// prior values.
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			time2NextDay = _buf.getLong();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			short tmpnextDaySectionListCount = _buf.getShort();
			for(int i=0; i<tmpnextDaySectionListCount; ++i)
			{
				Hotfix.HotfixCommon.OnTimeGift_Section tmpnextDaySectionList = new Hotfix.HotfixCommon.OnTimeGift_Section();
				int tmpnextDaySectionListLen = _buf.getInt();
				int tmpnextDaySectionListLastPos = _buf.getCurPos();
				tmpnextDaySectionList.ReadUnzipBuf(_buf,tmpnextDaySectionListLastPos + tmpnextDaySectionListLen);
				_buf.setPosition(tmpnextDaySectionListLastPos + tmpnextDaySectionListLen);
				nextDaySectionList.Add(tmpnextDaySectionList);
			}
		}

		/// <summary>
		/// Ñ¹Ëõ»º³åÇø
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
		{
			// Must write in the same order ReadUnzipBuf reads: first list, then the long, then the
			// second list.
			_buf.putShort((short)sectionList.Count);
			for(int i=0, len=sectionList.Count; i<len; ++i)
			{
				_buf.putInt(sectionList[i].GetBufSize());
				sectionList[i].PutUnzipBuf(_buf);
			}
			_buf.putLong(time2NextDay);
			_buf.putShort((short)nextDaySectionList.Count);
			for(int i=0, len=nextDaySectionList.Count; i<len; ++i)
			{
				_buf.putInt(nextDaySectionList[i].GetBufSize());
				nextDaySectionList[i].PutUnzipBuf(_buf);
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
			// A null buffer is skipped without error.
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
			tmpStringBuilder.Append("sectionList").Append(":").Append(sectionList.ToString()).Append(", ");
			tmpStringBuilder.Append("time2NextDay").Append(":").Append(time2NextDay.ToString()).Append(", ");
			tmpStringBuilder.Append("nextDaySectionList").Append(":").Append(nextDaySectionList.ToString()).Append(", ");
			tmpStringBuilder.Append("}");
			return tmpStringBuilder.ToString();
		}
	}
}
