/*
 * Holds a buff type and a list of long values, and converts them to and from ALProtocolBuf bytes.
 * The enum goes on the wire as a 4-byte int. The list is a 2-byte count followed by raw 8-byte
 * longs, with no per-element length prefix, since each value has a fixed size.
 * Puzzle_OneRoleResult embeds one of these behind its own length prefix.
 */
namespace Hotfix.HotfixCommon
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	
	/// <summary>
	/// MH 拼图buff数据
	/// </summary>
	public class Puzzle_Buff : ALBasicProtocolPack._IALProtocolStructure
	{
		//buff类型
		private Hotfix.HotfixEnum.EPuzzleBuffType buffType;

		//这个buff是否被选中了
		private List<long> selectedItemList;

		public Puzzle_Buff()
		{
			buffType = Hotfix.HotfixEnum.EPuzzleBuffType.NONE;
			selectedItemList = new List<long>();
		}

		public Puzzle_Buff(Hotfix.HotfixEnum.EPuzzleBuffType _buffType, List<long> _selectedItemList)
		{
			this.buffType = _buffType;
			this.selectedItemList = _selectedItemList;
		}

		public byte getMainOrder()
		{
			return 0;
		}

		public byte getSubOrder()
		{
			return 0;
		}


		public Hotfix.HotfixEnum.EPuzzleBuffType getBuffType()
		{
			return buffType;
		}

		public void setBuffType(Hotfix.HotfixEnum.EPuzzleBuffType _buffType)
		{
			buffType = _buffType;
		}

		public List<long> getSelectedItemList()
		{
			return selectedItemList;
		}

		public void addSelectedItemList(long _selectedItemList)
		{
			selectedItemList.Add(_selectedItemList);
		}

		public int GetBufSize()
		{
			// 4 bytes for the enum, 2 for the count and 8 per value. Three values give 4 + 2 + 24
			// = 30 bytes.
			return 0
				 + 4
				 + 2
				 + selectedItemList.Count * 8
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
			// The int is cast straight to the enum, so a value with no named member is kept as a
			// plain number instead of being rejected.
			buffType = (Hotfix.HotfixEnum.EPuzzleBuffType)_buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			short tmpselectedItemListCount = _buf.getShort();
			// Unlike object lists, the values have no length prefix. The loop reads exactly count
			// longs, there is no end position to seek to, and the _finalPos bound is not checked
			// inside it.
			for(int i=0; i<tmpselectedItemListCount; ++i)
			{
				long tmpselectedItemList = 0;
				tmpselectedItemList= _buf.getLong();
				// Values are appended to whatever the list already holds.
				selectedItemList.Add(tmpselectedItemList);
			}
		}

		/// <summary>
		/// Ñ¹Ëõ»º³åÇø
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
		{
			// Casting to int gives the 4 bytes counted in GetBufSize and read back by getInt.
			_buf.putInt((int)buffType);//ö癿£¬capacity=4
			_buf.putShort((short)selectedItemList.Count);
			for(int i=0, len=selectedItemList.Count; i<len; ++i)
			{
				_buf.putLong(selectedItemList[i]);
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
			// A Puzzle_Buff with an empty list yields a 6-byte body.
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
			tmpStringBuilder.Append("buffType").Append(":").Append(buffType.ToString()).Append(", ");
			tmpStringBuilder.Append("selectedItemList").Append(":").Append(selectedItemList.ToString()).Append(", ");
			tmpStringBuilder.Append("}");
			return tmpStringBuilder.ToString();
		}
	}
}
