/*
 * Carries one int result code in a message with main order 200 and sub order 5, and moves it to
 * and from an ALProtocolBuf. The body is four bytes. makeFullPackage puts the two order bytes in
 * front of it, makePackage writes the body alone, and readPackage parses a body with no header, so
 * the sender and reader must agree on which form is used.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p200_MountainOp
{
	/**
	 * 领取礼物返回
	 * 
	 *  order: 200
	 * 
	 *  sub_Order: 5
	 */

	public class GS2GC_200_005_RetTakeGifts : _IALProtocolStructure
	{
		/// <summary>
		/// Result code. It is 0 after the default constructor and is the only body field, written
		/// as a 4-byte int.
		/// </summary>
		private int errCode;

		public GS2GC_200_005_RetTakeGifts()
		{
			errCode = 0;
		}
		public GS2GC_200_005_RetTakeGifts(int _errCode)
		{
			errCode = _errCode;
		}

		public byte getMainOrder()
		{
			return (byte)200;
		}

		public byte getSubOrder()
		{
			return (byte)5;
		}

		public int getErrCode(){
			return errCode;
		}

		public void setErrCode(int _errCode){
			errCode=_errCode;
		}

		public int GetBufSize()
		{
			int _lenght = 0;

			_lenght += 4;

			return _lenght;
		}

		public int GetFullPackBufSize()
		{
			int _pack_size	= GetBufSize();
			// One byte for the main order plus one for the sub order, so the total here is 2 + 4 =
			// 6.
			int _head_size	= 1+1;

			return (_head_size + _pack_size);
		}

		public  void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				// A positive _finalPos bounds the read: if the cursor has already reached it,
				// errCode keeps its previous value. readPackage passes -1, which skips this check.
				return ;
			}

			errCode=_buf.getInt();//一级动态类型------基型-------errCode

			return ;
		}

		/*
		 * 发送包体, 不带小包头抬头的buf
		 */
		public  void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt(errCode);

		}

		public byte[] makeFullPackage()
		{
			// The extra 2 bytes hold the order header, which is written before the body.
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize()+2);

			/// 填写 小包头的 大类小类数据
			_t_buf.put( (byte) 200);

			_t_buf.put( (byte) 5);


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

			_recBuf.put( (byte) 5);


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

			_sb.Append("errCode").Append(":").Append (errCode.ToString()).Append(", ");

			_sb.Append("}");

			return _sb.ToString();
		}

	}

	///  end of root class==========================
}
