/*
 * Wraps a list of Mount_PoleSection records and serialises it as a 2-byte count followed by each
 * record, each prefixed with its 4-byte byte length. The length prefix lets ReadUnzipBuf give each
 * element an end position and then jump to it, so an element body longer than the reader expects
 * is skipped instead of being misread as the next one. GetBufSize, PutUnzipBuf and ReadUnzipBuf
 * must keep the same layout.
 */
namespace Hotfix.HotfixCommon
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	
	/// <summary>
	/// MH xxÇÃ¿©
	/// </summary>
	public class Mount_PoleSectionList : ALBasicProtocolPack._IALProtocolStructure
	{
		private List<Hotfix.HotfixCommon.Mount_PoleSection> sectionList;

		public Mount_PoleSectionList()
		{
			sectionList = new List<Hotfix.HotfixCommon.Mount_PoleSection>();
		}

		public Mount_PoleSectionList(List<Hotfix.HotfixCommon.Mount_PoleSection> _sectionList)
		{
			// The passed list is stored by reference, not copied, so later changes by the caller
			// show up in what is written.
			this.sectionList = _sectionList;
		}

		public byte getMainOrder()
		{
			return 0;
		}

		public byte getSubOrder()
		{
			return 0;
		}


		public List<Hotfix.HotfixCommon.Mount_PoleSection> getSectionList()
		{
			return sectionList;
		}

		public void addSectionList(Hotfix.HotfixCommon.Mount_PoleSection _sectionList)
		{
			sectionList.Add(_sectionList);
		}

		public int GetBufSize()
		{
			// Each element costs 20 bytes: the 4-byte length prefix plus the 16-byte
			// Mount_PoleSection body. Three sections give 2 + 60 = 62 bytes.
			return 0
				 + 2
				 + sectionList.Count * 20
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
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			// Read elements are appended to the existing list, which is not cleared first, so
			// reading twice into the same object doubles its contents.
			short tmpsectionListCount = _buf.getShort();
			for(int i=0; i<tmpsectionListCount; ++i)
			{
				Hotfix.HotfixCommon.Mount_PoleSection tmpsectionList = new Hotfix.HotfixCommon.Mount_PoleSection();
				int tmpsectionListLen = _buf.getInt();
				int tmpsectionListLastPos = _buf.getCurPos();
				tmpsectionList.ReadUnzipBuf(_buf,tmpsectionListLastPos + tmpsectionListLen);
				// Seeking to the recorded end, instead of trusting how far the element read, keeps
				// the stream aligned even if the element stopped early or left bytes unread.
				_buf.setPosition(tmpsectionListLastPos + tmpsectionListLen);
				sectionList.Add(tmpsectionList);
			}
		}

		/// <summary>
		/// Ñ¹Ëõ»º³åÇø
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
		{
			_buf.putShort((short)sectionList.Count);
			for(int i=0, len=sectionList.Count; i<len; ++i)
			{
				// The length written is the element's GetBufSize, so that value must equal what
				// its PutUnzipBuf actually writes, or the reader will seek to the wrong place.
				_buf.putInt(sectionList[i].GetBufSize());
				sectionList[i].PutUnzipBuf(_buf);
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
			tmpStringBuilder.Append("}");
			return tmpStringBuilder.ToString();
		}
	}
}
