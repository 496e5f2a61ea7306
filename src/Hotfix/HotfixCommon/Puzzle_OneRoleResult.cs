/*
 * Describes the result of one unlock: a long id, a flag, a list of Common.Common_ItemInfo, a buff
 * type and a nested Puzzle_Buff, converted to and from ALProtocolBuf bytes. Fields go on the wire
 * in declaration order. The item list uses a 2-byte count with length-prefixed items, and the
 * nested Puzzle_Buff is written as a 4-byte length followed by its body. GetBufSize delegates to
 * the nested buff for its variable part. ReadUnzipBuf reads into the buff instance already held,
 * so that object must exist before reading.
 */
namespace Hotfix.HotfixCommon
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	
	/// <summary>
	/// MH 拼图解锁一个角色的获得奖励
	/// </summary>
	public class Puzzle_OneRoleResult : ALBasicProtocolPack._IALProtocolStructure
	{
		//消耗了哪个cube
		private long cubeId;

		//这次解锁cube是不是解锁的这张图片的第一个，笨笨的客户端
		private bool isFirstOpenMap;

		//获得的物品
		private List<Common.Common_ItemInfo> gainItemList;

		//基本没什么软用了
		private Hotfix.HotfixEnum.EPuzzleBuffType buffType;

		//点开灵感可以选择一个单独使用的buff
		private Puzzle_Buff gainBuff;

		public Puzzle_OneRoleResult()
		{
			cubeId = 0;
			isFirstOpenMap = false;
			gainItemList = new List<Common.Common_ItemInfo>();
			buffType = Hotfix.HotfixEnum.EPuzzleBuffType.NONE;
			// A default empty Puzzle_Buff is created so GetBufSize, PutUnzipBuf and ReadUnzipBuf
			// can call into it without a null check.
			gainBuff = new Puzzle_Buff();
		}

		public Puzzle_OneRoleResult(long _cubeId, bool _isFirstOpenMap, List<Common.Common_ItemInfo> _gainItemList, Hotfix.HotfixEnum.EPuzzleBuffType _buffType, Puzzle_Buff _gainBuff)
		{
			this.cubeId = _cubeId;
			this.isFirstOpenMap = _isFirstOpenMap;
			this.gainItemList = _gainItemList;
			this.buffType = _buffType;
			this.gainBuff = _gainBuff;
		}

		public byte getMainOrder()
		{
			return 0;
		}

		public byte getSubOrder()
		{
			return 0;
		}


		public long getCubeId()
		{
			return cubeId;
		}

		public void setCubeId(long _cubeId)
		{
			cubeId = _cubeId;
		}
		public bool getIsFirstOpenMap()
		{
			return isFirstOpenMap;
		}

		public void setIsFirstOpenMap(bool _isFirstOpenMap)
		{
			isFirstOpenMap = _isFirstOpenMap;
		}

		public List<Common.Common_ItemInfo> getGainItemList()
		{
			return gainItemList;
		}

		public void addGainItemList(Common.Common_ItemInfo _gainItemList)
		{
			gainItemList.Add(_gainItemList);
		}
		public Hotfix.HotfixEnum.EPuzzleBuffType getBuffType()
		{
			return buffType;
		}

		public void setBuffType(Hotfix.HotfixEnum.EPuzzleBuffType _buffType)
		{
			buffType = _buffType;
		}
		public Puzzle_Buff getGainBuff()
		{
			return gainBuff;
		}

		public void setGainBuff(Puzzle_Buff _gainBuff)
		{
			// Replacing the buff with null makes the next size, write or read call throw, since
			// none of them checks it.
			gainBuff = _gainBuff;
		}

		public int GetBufSize()
		{
			// The fixed part is 8 + 1 + 2 + 4 + 4 = 19 bytes: the long, the flag, the item count,
			// the enum and the length prefix for the nested buff. Items add 24 each, prefix
			// included, and the buff adds its own size. With no items and an empty buff this is 19
			// + 6 = 25.
			return 0
				 + 8
				 + 1
				 + 2
				 + gainItemList.Count * 24
				 + 4
				 + 4
				 + gainBuff.GetBufSize()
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
			cubeId = _buf.getLong();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			isFirstOpenMap = (_buf.get() != 0);
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			short tmpgainItemListCount = _buf.getShort();
			for(int i=0; i<tmpgainItemListCount; ++i)
			{
				Common.Common_ItemInfo tmpgainItemList = new Common.Common_ItemInfo();
				int tmpgainItemListLen = _buf.getInt();
				int tmpgainItemListLastPos = _buf.getCurPos();
				tmpgainItemList.ReadUnzipBuf(_buf,tmpgainItemListLastPos + tmpgainItemListLen);
				_buf.setPosition(tmpgainItemListLastPos + tmpgainItemListLen);
				gainItemList.Add(tmpgainItemList);
			}
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			// Read as an int and cast, matching the 4-byte write in PutUnzipBuf.
			buffType = (Hotfix.HotfixEnum.EPuzzleBuffType)_buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			{
				// The nested buff is bounded by its own length prefix, and the position is then
				// set to its end, so extra bytes inside it are skipped. Because it reads into the
				// existing gainBuff, its selected values are appended to any already there.
				int tmpsubLen = _buf.getInt();
				int tmpsubLastPos = _buf.getCurPos();
				gainBuff.ReadUnzipBuf(_buf,tmpsubLastPos + tmpsubLen);
				_buf.setPosition(tmpsubLastPos + tmpsubLen);
			}
		}

		/// <summary>
		/// Ñ¹Ëõ»º³åÇø
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
		{
			_buf.putLong(cubeId);
			_buf.put(isFirstOpenMap ? (byte)1 : (byte)0);
			_buf.putShort((short)gainItemList.Count);
			for(int i=0, len=gainItemList.Count; i<len; ++i)
			{
				_buf.putInt(gainItemList[i].GetBufSize());
				gainItemList[i].PutUnzipBuf(_buf);
			}
			// The buff type is written separately from the nested buff, which carries its own type
			// field on the wire.
			_buf.putInt((int)buffType);//ö癿£¬capacity=4
			// The length prefix is taken from gainBuff.GetBufSize before its body is written, so
			// that method must stay exact for ReadUnzipBuf to land on the right end position.
			_buf.putInt(gainBuff.GetBufSize());
			gainBuff.PutUnzipBuf(_buf);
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
			// Body only. Use makeFullPackage when the two order bytes are needed in front.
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
			tmpStringBuilder.Append("cubeId").Append(":").Append(cubeId.ToString()).Append(", ");
			tmpStringBuilder.Append("isFirstOpenMap").Append(":").Append(isFirstOpenMap.ToString()).Append(", ");
			tmpStringBuilder.Append("gainItemList").Append(":").Append(gainItemList.ToString()).Append(", ");
			tmpStringBuilder.Append("buffType").Append(":").Append(buffType.ToString()).Append(", ");
			tmpStringBuilder.Append("gainBuff").Append(":").Append(gainBuff.ToString()).Append(", ");
			tmpStringBuilder.Append("}");
			return tmpStringBuilder.ToString();
		}
	}
}
