/*
 * Holds the reply to a totem sacrifice: a result code, the totem id, and the score and faith
 * gained, sent as one int followed by three longs. Nothing on the wire names the fields, so
 * PutUnzipBuf and ReadUnzipBuf must keep the same order. makeFullPackage adds the 200/6 order
 * bytes ahead of the body, makePackage leaves them out, and readPackage expects a body without
 * them.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p200_MountainOp
{
	/**
	 * 献祭图腾返回
	 * 
	 *  order: 200
	 * 
	 *  sub_Order: 6
	 */

	public class GS2GC_200_006_RetSacrifyTotem : _IALProtocolStructure
	{
		/// <summary>
		/// Wire order is errCode, totemId, gainScore, gainFaith, and the default constructor sets
		/// all four to zero.
		/// </summary>
		private int errCode;
		private long totemId;
		private long gainScore;
		private long gainFaith;

		public GS2GC_200_006_RetSacrifyTotem()
		{
			errCode = 0;
			totemId = 0L;
			gainScore = 0L;
			gainFaith = 0L;
		}
		public GS2GC_200_006_RetSacrifyTotem(int _errCode, long _totemId, long _gainScore, long _gainFaith)
		{
			errCode = _errCode;
			totemId = _totemId;
			gainScore = _gainScore;
			gainFaith = _gainFaith;
		}

		public byte getMainOrder()
		{
			return (byte)200;
		}

		public byte getSubOrder()
		{
			return (byte)6;
		}

		public int getErrCode(){
			return errCode;
		}

		public void setErrCode(int _errCode){
			errCode=_errCode;
		}

		public long getTotemId(){
			return totemId;
		}

		public void setTotemId(long _totemId){
			totemId=_totemId;
		}

		public long getGainScore(){
			return gainScore;
		}

		public void setGainScore(long _gainScore){
			gainScore=_gainScore;
		}

		public long getGainFaith(){
			return gainFaith;
		}

		public void setGainFaith(long _gainFaith){
			gainFaith=_gainFaith;
		}

		public int GetBufSize()
		{
			int _lenght = 0;

			// 4 for errCode plus 8 for each of the three longs gives 28 body bytes, and
			// GetFullPackBufSize reports 30.
			_lenght += 4;
			_lenght += 8;
			_lenght += 8;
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
				// With a positive _finalPos, each field is read only while the cursor is before
				// the bound, so a shorter body leaves later fields at their current values. For
				// example, a bound 12 bytes past the start reads errCode (to 4) and totemId (to
				// 12), then stops before gainScore.
				return ;
			}

			errCode=_buf.getInt();//一级动态类型------基型-------errCode

			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				return ;
			}

			totemId=_buf.getLong();//一级动态类型------基型-------totemId

			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				return ;
			}

			gainScore=_buf.getLong();//一级动态类型------基型-------gainScore

			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				return ;
			}

			gainFaith=_buf.getLong();//一级动态类型------基型-------gainFaith

			return ;
		}

		/*
		 * 发送包体, 不带小包头抬头的buf
		 */
		public  void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt(errCode);

			_buf.putLong(totemId);

			_buf.putLong(gainScore);

			_buf.putLong(gainFaith);

		}

		public byte[] makeFullPackage()
		{
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize()+2);

			/// 填写 小包头的 大类小类数据
			_t_buf.put( (byte) 200);

			_t_buf.put( (byte) 6);


			/// 填写 小包的包体数据
			PutUnzipBuf(_t_buf);

			return _t_buf.getBuf();
		}

		//使用已创建的buff填充数据
		public  void makeFullPackage(ALProtocolBuf _recBuf){
			// A null buffer is ignored. Otherwise the header and body are appended at the buffer's
			// current position, which needs GetFullPackBufSize() bytes of room.
			if(_recBuf == null){
				return;
			}

			/// 填写 小包头的 大类小类数据
			_recBuf.put( (byte) 200);

			_recBuf.put( (byte) 6);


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
			// Passing -1 turns off every end check, so all four fields are read in order.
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

			// The output looks like {errCode:0, totemId:5, gainScore:10, gainFaith:2, }, including
			// the trailing separator before the closing brace.
			_sb.Append("errCode").Append(":").Append (errCode.ToString()).Append(", ");

			_sb.Append("totemId").Append(":").Append (totemId.ToString()).Append(", ");

			_sb.Append("gainScore").Append(":").Append (gainScore.ToString()).Append(", ");

			_sb.Append("gainFaith").Append(":").Append (gainFaith.ToString()).Append(", ");

			_sb.Append("}");

			return _sb.ToString();
		}

	}

	///  end of root class==========================
}
