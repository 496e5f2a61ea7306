/*
 * Reply to taking a potion: an int error code and an int potionCount, 8 body bytes in that order.
 * PutUnzipBuf writes both fields, and ReadUnzipBuf reads them back with an optional end bound.
 * makeFullPackage writes the order bytes 204 and 9 first, 10 bytes in all.
 */
using System;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 拾取药水返回 </summary>
	public class GS2GC_204_009_RetTakePotion : _IALProtocolStructure
	{
		private int errCode;
		/// <summary>
		/// Zero on a default instance. It also stays unchanged when a bounded read ends after
		/// errCode.
		/// </summary>
		private int potionCount;
		
		public GS2GC_204_009_RetTakePotion ()
		{
			//成员变量初始化
			errCode = 0;
			potionCount = 0;
		}
		
		public GS2GC_204_009_RetTakePotion( int _errCode, int _potionCount )
		{
			errCode = _errCode;
			potionCount = _potionCount;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)9;
		}
		
		public int getErrCode( ) 
		{
			return errCode;
		}
		
		public  void setErrCode(int _errCode)  
		{
			errCode = _errCode;
		}
		
		public int getPotionCount( ) 
		{
			return potionCount;
		}
		
		public  void setPotionCount(int _potionCount)  
		{
			potionCount = _potionCount;
		}
		
		public int GetBufSize( ) 
		{
			// Two 4-byte ints.
			return 0
				+ 4
				+ 4
			;;
		}
		
		public int GetFullPackBufSize( ) 
		{
			return 0
				+ 6
				+ 4
			;;
		}
		
		public void ReadUnzipBuf( ALProtocolBuf _buf , int _finalPos)  
		{
			// The bound is checked before each field: with a bound 4 bytes past the start, errCode
			// is read and potionCount is skipped.
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			potionCount = _buf.getInt( );
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			_buf.putInt( errCode );
			_buf.putInt( potionCount );
		}
		
		public byte[] makeFullPackage( )
		{
			// 8 + 2 = 10 bytes, with the order bytes first.
			ALProtocolBuf _buf = ALProtocolBuf.allocate(this.GetBufSize() + 2);
			_buf.put( getMainOrder( ) );
			_buf.put( getSubOrder( ) );
			PutUnzipBuf( _buf );
			return _buf.getBuf();
		}
		
		public void makeFullPackage ( ALProtocolBuf _recBuf ) {
			// A null buffer returns without writing; otherwise the package is written at the
			// buffer's current position.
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
			builder.Append( "potionCount" ).Append( ":" ).Append( potionCount.ToString( ) ).Append( ", " );
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
