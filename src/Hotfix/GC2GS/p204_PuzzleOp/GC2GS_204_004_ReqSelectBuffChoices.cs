/*
 * Encodes the request for main order 204, sub order 4, which carries a buff type and a list of
 * selected pool item ids. The payload is the buff type as a 4-byte int, then a 2-byte count, then
 * one 8-byte long per id. GetBufSize, PutUnzipBuf and ReadUnzipBuf must stay in step with this
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p204_PuzzleOp
{
	/// <summary>
	/// C-GO-选择游戏Buff
	/// </summary>
	public class GC2GS_204_004_ReqSelectBuffChoices : _IALProtocolStructure
	{
		//BuffEnum
		private Hotfix.HotfixEnum.EPuzzleBuffType buffType;
		//选择的buffId
		private List<long> poolItemIds;

		public GC2GS_204_004_ReqSelectBuffChoices()
		{
			buffType = Hotfix.HotfixEnum.EPuzzleBuffType.NONE;
			poolItemIds = new List<long>();
		}
	
		/// <summary>
		/// Keeps the caller's list object itself rather than a copy. Later changes to that list,
		/// including addPoolItemIds, are therefore shared with the caller.
		/// </summary>
		public GC2GS_204_004_ReqSelectBuffChoices(Hotfix.HotfixEnum.EPuzzleBuffType _buffType, List<long> _poolItemIds)
		{
			buffType = _buffType;
			poolItemIds = _poolItemIds;
		}
	
		public byte getMainOrder()
		{
			return 204;
		}
	
		public byte getSubOrder()
		{
			return 4;
		}
		
		/// <summary>
		/// 获得BuffEnum
		/// </summary>
		public Hotfix.HotfixEnum.EPuzzleBuffType getBuffType()
		{
			return buffType;
		}
		/// <summary>
		/// 设置BuffEnum
		/// </summary>
		public void setBuffType(Hotfix.HotfixEnum.EPuzzleBuffType _buffType)
		{
			buffType = _buffType;
		}
		
		/// <summary>
		/// 获得选择的buffId
		/// </summary>
		public List<long> getPoolItemIds()
		{
			return poolItemIds;
		}
		/// <summary>
		/// 增加选择的buffId
		/// </summary>
		public void addPoolItemIds(long _poolItemIds)
		{
			poolItemIds.Add(_poolItemIds);
		}
		
		public int GetBufSize()
		{
			// Counts 4 bytes for the enum, 2 for the count and 8 per id. For example, three ids
			// give 4 + 2 + 24 = 30, or 32 with the header.
			return 4+(2+(8)*poolItemIds.Count);
		}
	
		public int GetFullPackBufSize()
		{
			return GetBufSize() + 2;
		}
	
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// A positive _finalPos marks where this message ends. Reading stops once the cursor
			// reaches it, and the remaining fields keep their current values.
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			buffType = (Hotfix.HotfixEnum.EPuzzleBuffType)_buf.getInt(); 
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// Ids are appended to the existing list rather than replacing it, so decoding into a
			// fresh instance yields only the decoded ids.
			int _listLen_poolItemIds = _buf.getShort(); 
			for (int _i = 0; _i < _listLen_poolItemIds;_i++) {
				long _poolItemIds_value = 0;
				_poolItemIds_value = _buf.getLong();
				poolItemIds.Add(_poolItemIds_value);
			}
		}
	
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt((int)buffType);
			// The count is cast to short, so it must fit in 16 bits to match the length that
			// getShort reads back.
			_buf.putShort((short)poolItemIds.Count);
			for (int _i = 0; _i < poolItemIds.Count; _i++) {
				_buf.putLong(poolItemIds[_i]);
			}
		}
	
		public byte[] makeFullPackage()
		{
			ALProtocolBuf _tmpNetBuf = ALProtocolBuf.allocate(this.GetBufSize() + 2);
			_tmpNetBuf.put(getMainOrder());
			_tmpNetBuf.put(getSubOrder());
			PutUnzipBuf(_tmpNetBuf);
			return _tmpNetBuf.getBuf();
		}
		
		public void makeFullPackage(ALProtocolBuf _recBuf)
		{
			if (_recBuf == null)
				return;
			_recBuf.put(getMainOrder());
			_recBuf.put(getSubOrder());
			PutUnzipBuf(_recBuf);
		}
	
		public byte[] makePackage()
		{
			ALProtocolBuf _tmpNetBuf = ALProtocolBuf.allocate(this.GetBufSize());
			PutUnzipBuf(_tmpNetBuf);
			return _tmpNetBuf.getBuf();
		}
	
		public void readPackage(byte[] _buf)
		{
			ALProtocolBuf _tmpBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(_tmpBuf, -1);
		}
	
		public void readPackage(ALProtocolBuf _buf)
		{
			ReadUnzipBuf(_buf, -1);
		}
	
		public override String ToString()
		{
			StringBuilder _tmpJAVA2NET_SB = new StringBuilder();
			_tmpJAVA2NET_SB.Append("{");
			_tmpJAVA2NET_SB.Append("buffType").Append(":").Append(buffType.ToString()).Append(", ");
			// List ToString yields the list's type name rather than the ids.
			_tmpJAVA2NET_SB.Append("poolItemIds").Append(":").Append(poolItemIds.ToString()).Append(", ");
			_tmpJAVA2NET_SB.Append("}");
			return _tmpJAVA2NET_SB.ToString();
		}
	}
}
