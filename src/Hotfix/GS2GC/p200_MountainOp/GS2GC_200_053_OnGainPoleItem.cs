/*
 * Sends one Mount_Pole to the client under main order 200 and sub order 53. The pole is framed
 * with a 4-byte length prefix, so ReadUnzipBuf can bound the pole's own reader and then set the
 * cursor to the frame's end however much the pole consumed. Encoding of the pole's fields is left
 * to Mount_Pole.
 */
using ALBasicProtocolPack;

using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p200_MountainOp
{
	/**
	 * 获得柱子道具通知
	 * 
	 *  order: 200
	 * 
	 *  sub_Order: 53
	 */

	public class GS2GC_200_053_OnGainPoleItem : _IALProtocolStructure
	{
		///Mount_Pole
		private Mount_Pole pole;

		public GS2GC_200_053_OnGainPoleItem()
		{
			// Reading writes into this object, so the default constructor has to create it.
			pole = new Mount_Pole();
		}
		public GS2GC_200_053_OnGainPoleItem(Mount_Pole _pole)
		{
			// Stores the reference given, so later changes to that pole show up in what is sent.
			pole = _pole;
		}

		public byte getMainOrder()
		{
			return (byte)200;
		}

		public byte getSubOrder()
		{
			return (byte)53;
		}

		public Mount_Pole getPole(){
			return pole;
		}

		public void setPole(Mount_Pole _pole){
			pole=_pole;
		}

		public int GetBufSize()
		{
			int _lenght = 0;

			// Four bytes of length plus a fixed 8 for the pole: 12 in the body and 14 in the full
			// package.
			_lenght += 4;//message长度
			_lenght += 8;


			return _lenght;
		}

		public int GetFullPackBufSize()
		{
			int _pack_size	= GetBufSize();
			int _head_size	= 1+1;

			return (_head_size + _pack_size);
		}

		public  void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				// This skips the pole only when a positive bound has already been reached;
				// readPackage passes -1 and never takes this path.
				return ;
			}

			int _t_LLen;
			int _t_endPos;
			_t_LLen=_buf.getInt();
			_t_endPos=_buf.getCurPos()+_t_LLen;
			pole.ReadUnzipBuf(_buf,_t_endPos);
			// Moves the cursor to the frame end that the prefix declared, keeping any later reads
			// in the same buffer aligned.
			_buf.setPosition(_t_endPos);

			return ;
		}

		/*
		 * 发送包体, 不带小包头抬头的buf
		 */
		public  void PutUnzipBuf(ALProtocolBuf _buf)
		{
			// The prefix is the pole's own GetBufSize, the value ReadUnzipBuf uses to find the
			// frame end.
			_buf.putInt(pole.GetBufSize());
			pole.PutUnzipBuf(_buf);

		}

		public byte[] makeFullPackage()
		{
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize()+2);

			/// 填写 小包头的 大类小类数据
			_t_buf.put( (byte) 200);

			_t_buf.put( (byte) 53);


			/// 填写 小包的包体数据
			PutUnzipBuf(_t_buf);

			return _t_buf.getBuf();
		}

		//使用已创建的buff填充数据
		public  void makeFullPackage(ALProtocolBuf _recBuf){
			if(_recBuf == null){
				return;
			}

			/// 填写 小包头的 大类小类数据
			_recBuf.put( (byte) 200);

			_recBuf.put( (byte) 53);


			/// 填写 小包的包体数据
			PutUnzipBuf(_recBuf);
		}

		public  byte[] makePackage()
		{
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize());

			/// 填写 小包的包体数据
			PutUnzipBuf(_t_buf);

			return _t_buf.getBuf();
		}

		public  void readPackage(byte[] _buf)
		{
			ALProtocolBuf _t_buf=new ALProtocolBuf(_buf);
			ReadUnzipBuf(_t_buf,-1);
		}

		public  void readPackage(ALProtocolBuf _buf)
		{
			ReadUnzipBuf(_buf,-1);
		}

		public override string ToString()
		{
			System.Text.StringBuilder _sb = new System.Text.StringBuilder();

			_sb.Append("{");

			_sb.Append("pole").Append(":").Append (pole.ToString()).Append(", ");

			_sb.Append("}");

			return _sb.ToString();
		}

	}

	///  end of root class==========================
}
