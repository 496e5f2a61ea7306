/*
 * Encodes the request for main order 204, sub order 6, which carries one 64-bit instance id.
 * makeFullPackage puts the two order bytes first, so the full package is 2 + 8 = 10 bytes.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p204_PuzzleOp
{
	/// <summary>
	/// C-GO-求助宝箱
	/// </summary>
	public class GC2GS_204_006_ReqSendTreasureHelp : _IALProtocolStructure
	{
		//宝箱实例Id
		private long instanceId;

		public GC2GS_204_006_ReqSendTreasureHelp()
		{
			// The id is zero until setInstanceId or the other constructor supplies one.
			instanceId = 0;
		}
	
		public GC2GS_204_006_ReqSendTreasureHelp(long _instanceId)
		{
			instanceId = _instanceId;
		}
	
		public byte getMainOrder()
		{
			return 204;
		}
	
		public byte getSubOrder()
		{
			return 6;
		}
		
		/// <summary>
		/// 获得宝箱实例Id
		/// </summary>
		public long getInstanceId()
		{
			return instanceId;
		}
		/// <summary>
		/// 设置宝箱实例Id
		/// </summary>
		public void setInstanceId(long _instanceId)
		{
			instanceId = _instanceId;
		}
		
		public int GetBufSize()
		{
			// The size is fixed because the single long field always takes 8 bytes.
			return 8;
		}
	
		public int GetFullPackBufSize()
		{
			return GetBufSize() + 2;
		}
	
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// readPackage passes -1, which turns this end check off. A positive bound that is
			// already reached leaves instanceId unchanged.
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			instanceId = _buf.getLong();
		}
	
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			// The field order and width here must match ReadUnzipBuf and GetBufSize.
			_buf.putLong(instanceId);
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
			// A null buffer makes this a no-op.
			if (_recBuf == null)
				return;
			_recBuf.put(getMainOrder());
			_recBuf.put(getSubOrder());
			PutUnzipBuf(_recBuf);
		}
	
		public byte[] makePackage()
		{
			// Allocates 8 bytes for the payload alone, with no order header.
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
			_tmpJAVA2NET_SB.Append("instanceId").Append(":").Append(instanceId.ToString()).Append(", ");
			_tmpJAVA2NET_SB.Append("}");
			return _tmpJAVA2NET_SB.ToString();
		}
	}
}
