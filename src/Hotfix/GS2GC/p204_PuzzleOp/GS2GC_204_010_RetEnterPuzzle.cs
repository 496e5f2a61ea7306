/*
 * Reply to entering the puzzle screen: an int error code and a bool isFirst, 5 body bytes. The
 * bool travels as one byte, written as 1 or 0, and any nonzero byte reads back as true.
 * makeFullPackage writes the order bytes 204 and 10 first, giving 7 bytes.
 */
using System;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 进入密宝解密界面返回 </summary>
	public class GS2GC_204_010_RetEnterPuzzle : _IALProtocolStructure
	{
		private int errCode;
		private bool isFirst;
		
		public GS2GC_204_010_RetEnterPuzzle ()
		{
			//成员变量初始化
			errCode = 0;
			isFirst = false;
		}
		
		public GS2GC_204_010_RetEnterPuzzle( int _errCode, bool _isFirst )
		{
			errCode = _errCode;
			isFirst = _isFirst;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)10;
		}
		
		public int getErrCode( ) 
		{
			return errCode;
		}
		
		public  void setErrCode(int _errCode)  
		{
			errCode = _errCode;
		}
		
		public bool getIsFirst( ) 
		{
			return isFirst;
		}
		
		public  void setIsFirst(bool _isFirst)  
		{
			isFirst = _isFirst;
		}
		
		public int GetBufSize( ) 
		{
			// 4 for errCode plus 1 byte for isFirst.
			return 0
				+ 4
				+ 1
			;;
		}
		
		public int GetFullPackBufSize( ) 
		{
			return 0
				+ 6
				+ 1
			;;
		}
		
		public void ReadUnzipBuf( ALProtocolBuf _buf , int _finalPos)  
		{
			// If the bound is reached right after errCode, isFirst keeps its earlier value, which
			// is false on a fresh instance.
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			// Any nonzero byte counts as true, so a 2 decodes the same as a 1.
			isFirst = _buf.get( )!=0;
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			_buf.putInt( errCode );
			// Always written as exactly 1 or 0.
			_buf.put( isFirst?(byte)1:(byte)0 );
		}
		
		public byte[] makeFullPackage( )
		{
			// 5 + 2 = 7 bytes.
			ALProtocolBuf _buf = ALProtocolBuf.allocate(this.GetBufSize() + 2);
			_buf.put( getMainOrder( ) );
			_buf.put( getSubOrder( ) );
			PutUnzipBuf( _buf );
			return _buf.getBuf();
		}
		
		public void makeFullPackage ( ALProtocolBuf _recBuf ) {
			if( _recBuf == null )
				return;
			_recBuf.put( getMainOrder( ) );
			_recBuf.put( getSubOrder( ) );
			PutUnzipBuf( _recBuf );
		}
		
		public byte[] makePackage( )
		{
			ALProtocolBuf _buf = ALProtocolBuf.allocate(this.GetBufSize());
			PutUnzipBuf( _buf );
			return _buf.getBuf();
		}
		
		public void readPackage( byte[] _buf )
		{
			ALProtocolBuf byteBuf = new ALProtocolBuf( _buf);
			ReadUnzipBuf( byteBuf , -1);
		}
		
		public void readPackage( ALProtocolBuf _buf)
		{
			ReadUnzipBuf( _buf , -1);
		}
		
		public override String ToString( )
		{
			StringBuilder builder = new StringBuilder();
			builder.Append( "{" );
			builder.Append( "errCode" ).Append( ":" ).Append( errCode.ToString( ) ).Append( ", " );
			// bool.ToString gives True or False.
			builder.Append( "isFirst" ).Append( ":" ).Append( isFirst.ToString( ) ).Append( ", " );
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
