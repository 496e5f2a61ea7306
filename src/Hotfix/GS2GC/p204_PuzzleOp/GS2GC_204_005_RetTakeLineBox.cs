/*
 * Reply to picking up a clue box: an int error code, then a long lineId, 12 body bytes in that
 * order. PutUnzipBuf and ReadUnzipBuf must keep this order. makeFullPackage adds the order bytes
 * 204 and 5 for 14 bytes, and makePackage returns just the body.
 */
using System;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 拾取线索箱返回 </summary>
	public class GS2GC_204_005_RetTakeLineBox : _IALProtocolStructure
	{
		private int errCode;
		private long lineId;
		
		public GS2GC_204_005_RetTakeLineBox ()
		{
			//成员变量初始化
			errCode = 0;
			lineId = 0;
		}
		
		public GS2GC_204_005_RetTakeLineBox( int _errCode, long _lineId )
		{
			errCode = _errCode;
			lineId = _lineId;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)5;
		}
		
		public int getErrCode( ) 
		{
			return errCode;
		}
		
		public  void setErrCode(int _errCode)  
		{
			errCode = _errCode;
		}
		
		public long getLineId( ) 
		{
			return lineId;
		}
		
		public  void setLineId(long _lineId)  
		{
			lineId = _lineId;
		}
		
		public int GetBufSize( ) 
		{
			// 4 for errCode plus 8 for the long lineId.
			return 0
				+ 4
				+ 8
			;;
		}
		
		public int GetFullPackBufSize( ) 
		{
			return 0
				+ 6
				+ 8
			;;
		}
		
		public void ReadUnzipBuf( ALProtocolBuf _buf , int _finalPos)  
		{
			// A bounded read stops before any field that starts at or past _finalPos. A bound 4
			// bytes past the start therefore sets errCode and leaves lineId at its earlier value.
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			lineId = _buf.getLong( );
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			_buf.putInt( errCode );
			_buf.putLong( lineId );
		}
		
		public byte[] makeFullPackage( )
		{
			// Allocates exactly the 12 body bytes plus the 2 order bytes written ahead of them.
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
			// Expects the body layout without the two order bytes, since ReadUnzipBuf reads
			// errCode first.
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
			builder.Append( "lineId" ).Append( ":" ).Append( lineId.ToString( ) ).Append( ", " );
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
