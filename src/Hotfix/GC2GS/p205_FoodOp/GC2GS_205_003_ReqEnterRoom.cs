/*
 * Defines the request for main order 205, sub order 3. It has no fields, so encoding yields only
 * the two order bytes and decoding reads nothing.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p205_FoodOp
{
	/// <summary>
	/// C-GO-进入房间
	/// </summary>
	public class GC2GS_205_003_ReqEnterRoom : _IALProtocolStructure
	{

		public GC2GS_205_003_ReqEnterRoom()
		{}
	
		public byte getMainOrder()
		{
			return 205;
		}
	
		public byte getSubOrder()
		{
			return 3;
		}
		
		public int GetBufSize()
		{
			// No fields are encoded, so the payload is zero bytes.
			return 0;
		}
	
		public int GetFullPackBufSize()
		{
			// The header's two order bytes make the full size 2.
			return GetBufSize() + 2;
		}
	
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
		}
	
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
		}
	
		public byte[] makeFullPackage()
		{
			// Sized for the two order bytes alone, since PutUnzipBuf writes nothing.
			ALProtocolBuf _tmpNetBuf = ALProtocolBuf.allocate(this.GetBufSize() + 2);
			_tmpNetBuf.put(getMainOrder());
			_tmpNetBuf.put(getSubOrder());
			PutUnzipBuf(_tmpNetBuf);
			return _tmpNetBuf.getBuf();
		}
		
		public void makeFullPackage(ALProtocolBuf _recBuf)
		{
			// A null buffer is ignored.
			if (_recBuf == null)
				return;
			_recBuf.put(getMainOrder());
			_recBuf.put(getSubOrder());
			PutUnzipBuf(_recBuf);
		}
	
		public byte[] makePackage()
		{
			// Allocates with size zero: there is no header here and no payload.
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
			_tmpJAVA2NET_SB.Append("}");
			return _tmpJAVA2NET_SB.ToString();
		}
	}
}
