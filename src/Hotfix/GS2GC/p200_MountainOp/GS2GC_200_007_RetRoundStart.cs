/*
 * Serializes a round-start reply made of a result code and two millisecond timestamps, one for the
 * client and one for the server, sent as an int followed by two longs. The body is 20 bytes and
 * the full package 22, with the 200/7 order bytes first. ReadUnzipBuf is the exact reverse of
 * PutUnzipBuf, so both must change together whenever a field is added or moved.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p200_MountainOp
{
	/**
	 * 回合开始返回
	 * 
	 *  order: 200
	 * 
	 *  sub_Order: 7
	 */

	public class GS2GC_200_007_RetRoundStart : _IALProtocolStructure
	{
		private int errCode;
		/// <summary>
		/// Both timestamps are carried as raw 64-bit values; nothing here converts or compares
		/// them.
		/// </summary>
		private long clientStartTimeMs;
		private long serverStartTimeMs;

		public GS2GC_200_007_RetRoundStart()
		{
			errCode = 0;
			clientStartTimeMs = 0L;
			serverStartTimeMs = 0L;
		}
		public GS2GC_200_007_RetRoundStart(int _errCode, long _clientStartTimeMs, long _serverStartTimeMs)
		{
			errCode = _errCode;
			clientStartTimeMs = _clientStartTimeMs;
			serverStartTimeMs = _serverStartTimeMs;
		}

		public byte getMainOrder()
		{
			return (byte)200;
		}

		public byte getSubOrder()
		{
			return (byte)7;
		}

		public int getErrCode(){
			return errCode;
		}

		public void setErrCode(int _errCode){
			errCode=_errCode;
		}

		public long getClientStartTimeMs(){
			return clientStartTimeMs;
		}

		public void setClientStartTimeMs(long _clientStartTimeMs){
			clientStartTimeMs=_clientStartTimeMs;
		}

		public long getServerStartTimeMs(){
			return serverStartTimeMs;
		}

		public void setServerStartTimeMs(long _serverStartTimeMs){
			serverStartTimeMs=_serverStartTimeMs;
		}

		public int GetBufSize()
		{
			int _lenght = 0;

			// 4 + 8 + 8 = 20 bytes, matching the one putInt and two putLong calls in PutUnzipBuf.
			_lenght += 4;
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
				return ;
			}

			errCode=_buf.getInt();//一级动态类型------基型-------errCode

			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				// Each check stops parsing once a bounded read has used up its region. Fields
				// after that point keep whatever they held before the call.
				return ;
			}

			clientStartTimeMs=_buf.getLong();//一级动态类型------基型-------clientStartTimeMs

			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				return ;
			}

			serverStartTimeMs=_buf.getLong();//一级动态类型------基型-------serverStartTimeMs

			return ;
		}

		/*
		 * 发送包体, 不带小包头抬头的buf
		 */
		public  void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt(errCode);

			_buf.putLong(clientStartTimeMs);

			_buf.putLong(serverStartTimeMs);

		}

		public byte[] makeFullPackage()
		{
			// Allocates the body size plus the two header bytes written next, so the buffer is
			// filled exactly.
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize()+2);

			/// 填写 小包头的 大类小类数据
			_t_buf.put( (byte) 200);

			_t_buf.put( (byte) 7);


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

			_recBuf.put( (byte) 7);


			/// 填写 小包的包体数据
			PutUnzipBuf(_recBuf);
		}

		public  byte[] makePackage()
		{
			// No order bytes are written here, so the result starts directly with errCode and is
			// the form readPackage parses.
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
			// Parsing starts at the buffer's current position, so any order bytes must already
			// have been consumed.
			ReadUnzipBuf(_buf,-1);
		}

		public override string ToString()
		{
			System.Text.StringBuilder _sb = new System.Text.StringBuilder();

			_sb.Append("{");

			_sb.Append("errCode").Append(":").Append (errCode.ToString()).Append(", ");

			// The output looks like {errCode:0, clientStartTimeMs:1000, serverStartTimeMs:1005, }
			// with a trailing separator.
			_sb.Append("clientStartTimeMs").Append(":").Append (clientStartTimeMs.ToString()).Append(", ");

			_sb.Append("serverStartTimeMs").Append(":").Append (serverStartTimeMs.ToString()).Append(", ");

			_sb.Append("}");

			return _sb.ToString();
		}

	}

	///  end of root class==========================
}
