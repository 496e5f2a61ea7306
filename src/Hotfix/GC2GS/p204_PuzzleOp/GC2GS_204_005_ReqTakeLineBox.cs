/*
 * Encodes the request for main order 204, sub order 5, whose only payload is one 64-bit line id.
 * The full package is the two order bytes followed by that long, 10 bytes in all.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p204_PuzzleOp
{
	/// <summary>
	/// C-GO-领取通路宝箱
	/// </summary>
	public class GC2GS_204_005_ReqTakeLineBox : _IALProtocolStructure
	{
		//通路Id
		private long lineId;

		public GC2GS_204_005_ReqTakeLineBox()
		{
			lineId = 0;
		}
	
		public GC2GS_204_005_ReqTakeLineBox(long _lineId)
		{
			lineId = _lineId;
		}
	
		public byte getMainOrder()
		{
			return 204;
		}
	
		public byte getSubOrder()
		{
			return 5;
		}
		
		/// <summary>
		/// 获得通路Id
		/// </summary>
		public long getLineId()
		{
			return lineId;
		}
		/// <summary>
		/// 设置通路Id
		/// </summary>
		public void setLineId(long _lineId)
		{
			lineId = _lineId;
		}
		
		public int GetBufSize()
		{
			// There is one long field, so the payload is a fixed 8 bytes whatever the id's value.
			return 8;
		}
	
		public int GetFullPackBufSize()
		{
			return GetBufSize() + 2;
		}
	
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// If a positive end position is given and already reached, lineId keeps its prior
			// value instead of being read.
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			lineId = _buf.getLong();
		}
	
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			// This must write exactly what ReadUnzipBuf reads and GetBufSize counts: a single
			// long.
			_buf.putLong(lineId);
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
			// Nothing is written into a null buffer.
			if (_recBuf == null)
				return;
			_recBuf.put(getMainOrder());
			_recBuf.put(getSubOrder());
			PutUnzipBuf(_recBuf);
		}
	
		public byte[] makePackage()
		{
			// Produces the 8 payload bytes without the order header.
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
			_tmpJAVA2NET_SB.Append("lineId").Append(":").Append(lineId.ToString()).Append(", ");
			_tmpJAVA2NET_SB.Append("}");
			return _tmpJAVA2NET_SB.ToString();
		}
	}
}
