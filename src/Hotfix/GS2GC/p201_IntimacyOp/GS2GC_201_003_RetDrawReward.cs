/*
 * Carries the result of drawing the intimacy reward, which is only a 4-byte error code. The full
 * package is the order bytes 201 and 3 followed by that int, and makePackage writes the int alone.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
	/**
	 * 领取亲密度奖励返回
	 */
	public class GS2GC_201_003_RetDrawReward : _IALProtocolStructure
	{
		//错误码
		private int errCode;

		public GS2GC_201_003_RetDrawReward()
		{
			errCode = 0;
		}

		//构造函数 错误码
		public GS2GC_201_003_RetDrawReward( int _errCode )
		{
			errCode = _errCode;
		}

        //获取错误码
        public int getErrCode()
		{
			return errCode;
		}
		//设置错误码
		public void setErrCode( int _errCode)
		{
			errCode = _errCode;
		}
		//获取包体不含包头长度：协议号长度
		public int GetBufSize()
		{
			// The body is a single 4-byte int, so the full package is 6 bytes including the two
			// order bytes.
			return (4);
		}
	
		//获取包体长度：协议号长度+自己长度
		public int GetFullPackBufSize()
		{
			return (6);
		}
	
		//读取包体，不包含包头。
		//注意，在读取变长的时候，如果当前pos位置已经到了finalPos的位置，则直接返回，说明该变长介绍就到此为止
		//当协议增加更多字段时，设计逻辑让持有旧协议的一方可以兼容解析
		public void ReadUnzipBuf(  ALProtocolBuf _buf, int _finalPos) {
			// A body that ends before errCode leaves errCode at its current value, 0 on a fresh
			// object.
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
		}

		//写包体，不包含包头。
		public void PutUnzipBuf( ALProtocolBuf _buf)
		{
			//错误码
			
			_buf.putInt( errCode);

		}

		//生成整个包包体,包含协议号
		public byte[] makeFullPackage()
		{
			// 4 + 2 bytes: main order 201, sub order 3, then errCode.
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() + 2 );
			//写协议号
			_buf.put( (byte)201);
			//写协议包次序号
			_buf.put( (byte)3);
			//填充包体
			PutUnzipBuf(_buf);
			return _buf.getBuf();
		}
		
		//生成整个包包体，并写入RandomAccessFile
		public void makeFullPackage(ALProtocolBuf _recBuf)
		{
			if (_recBuf == null)
				return;
			_recBuf.put( (byte)201);
			//写协议包次序号
			_recBuf.put( (byte)3);
			//填充包体
			PutUnzipBuf( _recBuf);
		}
		
		//生成包体
		public byte[] makePackage( )
		{
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() );
			//填充包体
			PutUnzipBuf( _buf);
			return _buf.getBuf();
		}
	
		//读取包体
		public void readPackage( byte[] _buf )
		{
			ALProtocolBuf _alBuf = new ALProtocolBuf( _buf);
			// Expects an array that holds only the body, without the order bytes.
			ReadUnzipBuf( _alBuf, -1);
		}
		//读取包体
		public void readPackage( ALProtocolBuf _buf )
		{
			ReadUnzipBuf( _buf, -1);
		}
		//协议对象数据信息对应的字符串
		public override string ToString( )
		{
			System.Text.StringBuilder _strBuf = new System.Text.StringBuilder();
			_strBuf.Append("{");

			

			_strBuf.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			

			_strBuf.Append("}");

			return _strBuf.ToString(); 
		}
		//获取协议主序号；
		public byte getMainOrder()
		{
			return 201;
		}

		//获取协议次序号；
		public byte getSubOrder()
		{
			return 3;
		}
	}
}
