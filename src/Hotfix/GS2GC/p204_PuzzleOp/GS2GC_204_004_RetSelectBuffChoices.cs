/*
 * Reply for a buff-choice selection that carries only an int error code, 4 body bytes.
 * makeFullPackage writes the order bytes 204 and 4 ahead of it, 6 bytes in all. makePackage
 * returns the 4-byte body, and readPackage and ReadUnzipBuf read the code back.
 */
using System;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 选择Buff时，选择情况 </summary>
	public class GS2GC_204_004_RetSelectBuffChoices : _IALProtocolStructure
	{
		private int errCode;
		
		public GS2GC_204_004_RetSelectBuffChoices ()
		{
			//成员变量初始化
			errCode = 0;
		}
		
		public GS2GC_204_004_RetSelectBuffChoices( int _errCode )
		{
			errCode = _errCode;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)4;
		}
		
		public int getErrCode( ) 
		{
			return errCode;
		}
		
		public  void setErrCode(int _errCode)  
		{
			errCode = _errCode;
		}
		
		public int GetBufSize( ) 
		{
			return 0
				+ 4
			;;
		}
		
		public int GetFullPackBufSize( ) 
		{
			// The 4-byte code plus the 2 order bytes.
			return 0
				+ 6
			;;
		}
		
		public void ReadUnzipBuf( ALProtocolBuf _buf , int _finalPos)  
		{
			// If a positive bound has already been reached, the code keeps its current value,
			// which is 0 on a fresh instance. readPackage passes -1, so through it the code is
			// always read.
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			_buf.putInt( errCode );
		}
		
		public byte[] makeFullPackage( )
		{
			ALProtocolBuf _buf = ALProtocolBuf.allocate(this.GetBufSize() + 2);
			_buf.put( getMainOrder( ) );
			_buf.put( getSubOrder( ) );
			PutUnzipBuf( _buf );
			return _buf.getBuf();
		}
		
		/// <summary>
		/// Writes into the caller's buffer at its current position. A null buffer writes nothing
		/// and raises no error.
		/// </summary>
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
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
