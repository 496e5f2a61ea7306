/*
 * Packs one int faith value into a message with main order 200 and sub order 54. makeFullPackage
 * adds the two order bytes, while makePackage and readPackage work with the bare four-byte body.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p200_MountainOp
{
	/**
	 * 信仰值变化通知
	 * 
	 *  order: 200
	 * 
	 *  sub_Order: 54
	 */

	public class GS2GC_200_054_OnFaithChged : _IALProtocolStructure
	{
		/// <summary>
		/// The only payload. It is 0 after the default constructor.
		/// </summary>
		private int curFaith;

		public GS2GC_200_054_OnFaithChged()
		{
			curFaith = 0;
		}
		public GS2GC_200_054_OnFaithChged(int _curFaith)
		{
			curFaith = _curFaith;
		}

		public byte getMainOrder()
		{
			return (byte)200;
		}

		public byte getSubOrder()
		{
			return (byte)54;
		}

		public int getCurFaith(){
			return curFaith;
		}

		public void setCurFaith(int _curFaith){
			curFaith=_curFaith;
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
			int _head_size	= 1+1;

			return (_head_size + _pack_size);
		}

		public  void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				// Under a positive bound that has already been reached, curFaith keeps its
				// previous value instead of being read.
				return ;
			}

			curFaith=_buf.getInt();//一级动态类型------基型-------curFaith

			return ;
		}

		/*
		 * 发送包体, 不带小包头抬头的buf
		 */
		public  void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt(curFaith);

		}

		public byte[] makeFullPackage()
		{
			// 2 + 4 = 6 bytes: main order 200, sub order 54, then curFaith.
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize()+2);

			/// 填写 小包头的 大类小类数据
			_t_buf.put( (byte) 200);

			_t_buf.put( (byte) 54);


			/// 填写 小包的包体数据
			PutUnzipBuf(_t_buf);

			return _t_buf.getBuf();
		}

		//使用已创建的buff填充数据
		public  void makeFullPackage(ALProtocolBuf _recBuf){
			// A null buffer writes nothing and raises no error.
			if(_recBuf == null){
				return;
			}

			/// 填写 小包头的 大类小类数据
			_recBuf.put( (byte) 200);

			_recBuf.put( (byte) 54);


			/// 填写 小包的包体数据
			PutUnzipBuf(_recBuf);
		}

		public  byte[] makePackage()
		{
			// Body only, four bytes long, with no order header.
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

			// Produces {curFaith:N, } with a trailing separator.
			_sb.Append("curFaith").Append(":").Append (curFaith.ToString()).Append(", ");

			_sb.Append("}");

			return _sb.ToString();
		}

	}

	///  end of root class==========================
}
