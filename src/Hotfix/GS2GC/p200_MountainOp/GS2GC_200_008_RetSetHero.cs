/*
 * Serializes the reply to setting a hero: the hero id as a long and a result code as an int.
 * Unlike the other replies in this group, the body puts the id before the result code, so heroId
 * sits at offset 0 and errCode at offset 8, for 12 bytes in all. The two makeFullPackage forms add
 * the 200/8 order bytes, while makePackage and readPackage work with the bare body.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p200_MountainOp
{
	/**
	 * 设置英雄返回
	 * 
	 *  order: 200
	 * 
	 *  sub_Order: 8
	 */

	public class GS2GC_200_008_RetSetHero : _IALProtocolStructure
	{
		/// <summary>
		/// Written first, as eight bytes, ahead of errCode.
		/// </summary>
		private long heroId;
		private int errCode;

		public GS2GC_200_008_RetSetHero()
		{
			heroId = 0L;
			errCode = 0;
		}
		public GS2GC_200_008_RetSetHero(long _heroId, int _errCode)
		{
			heroId = _heroId;
			errCode = _errCode;
		}

		public byte getMainOrder()
		{
			return (byte)200;
		}

		public byte getSubOrder()
		{
			return (byte)8;
		}

		public long getHeroId(){
			return heroId;
		}

		public void setHeroId(long _heroId){
			heroId=_heroId;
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

			_lenght += 8;
			// 8 for heroId plus 4 for errCode gives 12, or 14 with the order header.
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
				return ;
			}

			heroId=_buf.getLong();//一级动态类型------基型-------heroId

			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				// If a positive bound falls right after heroId, errCode is left unchanged.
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
			_buf.putLong(heroId);

			_buf.putInt(errCode);

		}

		public byte[] makeFullPackage()
		{
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize()+2);

			/// 填写 小包头的 大类小类数据
			_t_buf.put( (byte) 200);

			_t_buf.put( (byte) 8);


			/// 填写 小包的包体数据
			PutUnzipBuf(_t_buf);

			return _t_buf.getBuf();
		}

		//使用已创建的buff填充数据
		public  void makeFullPackage(ALProtocolBuf _recBuf){
			// Returns without writing when no buffer is given, and the caller gets no error.
			if(_recBuf == null){
				return;
			}

			/// 填写 小包头的 大类小类数据
			_recBuf.put( (byte) 200);

			_recBuf.put( (byte) 8);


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
			// The array must hold only the body, because parsing begins with heroId at its first
			// byte.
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

			// The output looks like {heroId:42, errCode:0, } with a trailing separator.
			_sb.Append("heroId").Append(":").Append (heroId.ToString()).Append(", ");

			_sb.Append("errCode").Append(":").Append (errCode.ToString()).Append(", ");

			_sb.Append("}");

			return _sb.ToString();
		}

	}

	///  end of root class==========================
}
