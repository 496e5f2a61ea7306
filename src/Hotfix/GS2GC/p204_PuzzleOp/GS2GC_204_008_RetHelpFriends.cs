/*
 * Reply to a help-all-friends request that holds only an int error code, 4 body bytes.
 * makeFullPackage writes the order bytes 204 and 8 ahead of it, and makePackage returns the body.
 * ReadUnzipBuf reads the code unless a positive bound has already been reached.
 */
using System;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 一键协助好友返回 </summary>
	public class GS2GC_204_008_RetHelpFriends : _IALProtocolStructure
	{
		private int errCode;
		
		public GS2GC_204_008_RetHelpFriends ()
		{
			//成员变量初始化
			errCode = 0;
		}
		
		public GS2GC_204_008_RetHelpFriends( int _errCode )
		{
			errCode = _errCode;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)8;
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
			// Only the 4-byte errCode.
			return 0
				+ 4
			;;
		}
		
		public int GetFullPackBufSize( ) 
		{
			return 0
				+ 6
			;;
		}
		
		public void ReadUnzipBuf( ALProtocolBuf _buf , int _finalPos)  
		{
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			_buf.putInt( errCode );
		}
		
		public byte[] makeFullPackage( )
		{
			// 4 body bytes plus 2 order bytes, 6 in all, equal to GetFullPackBufSize.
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
			// The array must hold the body only. Passing in the output of makeFullPackage would
			// read the order bytes as part of errCode.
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
			// For a default instance the text is {errCode:0, }.
			builder.Append( "errCode" ).Append( ":" ).Append( errCode.ToString( ) ).Append( ", " );
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
