/*
 * Encodes the request for main order 205, sub order 2, which carries a single 32-bit food id. The
 * full package is the two order bytes plus 4 payload bytes, 6 in all.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p205_FoodOp
{
	/// <summary>
	/// C-GO-开始选菜
	/// </summary>
	public class GC2GS_205_002_ReqChooseFood : _IALProtocolStructure
	{
		//菜品Id
		private int foodId;

		public GC2GS_205_002_ReqChooseFood()
		{
			foodId = 0;
		}
	
		public GC2GS_205_002_ReqChooseFood(int _foodId)
		{
			foodId = _foodId;
		}
	
		public byte getMainOrder()
		{
			return 205;
		}
	
		public byte getSubOrder()
		{
			return 2;
		}
		
		/// <summary>
		/// 获得菜品Id
		/// </summary>
		public int getFoodId()
		{
			return foodId;
		}
		/// <summary>
		/// 设置菜品Id
		/// </summary>
		public void setFoodId(int _foodId)
		{
			foodId = _foodId;
		}
		
		public int GetBufSize()
		{
			// There is one int field, so the payload is a fixed 4 bytes.
			return 4;
		}
	
		public int GetFullPackBufSize()
		{
			return GetBufSize() + 2;
		}
	
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// With a positive end position already reached, foodId stays as it was. The -1 passed
			// by readPackage skips this check.
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			foodId = _buf.getInt();
		}
	
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			// This writes the same single int that ReadUnzipBuf reads back, which keeps the 4-byte
			// layout.
			_buf.putInt(foodId);
		}
	
		public byte[] makeFullPackage()
		{
			// Capacity 6 covers the main and sub order bytes followed by the int.
			ALProtocolBuf _tmpNetBuf = ALProtocolBuf.allocate(this.GetBufSize() + 2);
			_tmpNetBuf.put(getMainOrder());
			_tmpNetBuf.put(getSubOrder());
			PutUnzipBuf(_tmpNetBuf);
			return _tmpNetBuf.getBuf();
		}
		
		public void makeFullPackage(ALProtocolBuf _recBuf)
		{
			// Skips writing entirely when no buffer is supplied.
			if (_recBuf == null)
				return;
			_recBuf.put(getMainOrder());
			_recBuf.put(getSubOrder());
			PutUnzipBuf(_recBuf);
		}
	
		public byte[] makePackage()
		{
			// Payload only: 4 bytes with no order header.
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
			_tmpJAVA2NET_SB.Append("foodId").Append(":").Append(foodId.ToString()).Append(", ");
			_tmpJAVA2NET_SB.Append("}");
			return _tmpJAVA2NET_SB.ToString();
		}
	}
}
