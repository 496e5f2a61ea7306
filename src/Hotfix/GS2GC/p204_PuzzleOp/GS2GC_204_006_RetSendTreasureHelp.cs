/*
 * Reply to a help summons: a long instanceId followed by an int error code, 12 body bytes. Unlike
 * the other replies in this group, the long comes first, so the reader and the writer must both
 * keep instanceId ahead of errCode. makeFullPackage writes the order bytes 204 and 6 ahead of the
 * body, and makePackage returns the body alone.
 */
using System;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 请求召唤协助返回 </summary>
	public class GS2GC_204_006_RetSendTreasureHelp : _IALProtocolStructure
	{
		private long instanceId;
		private int errCode;
		
		public GS2GC_204_006_RetSendTreasureHelp ()
		{
			//成员变量初始化
			instanceId = 0;
			errCode = 0;
		}
		
		public GS2GC_204_006_RetSendTreasureHelp( long _instanceId, int _errCode )
		{
			instanceId = _instanceId;
			errCode = _errCode;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)6;
		}
		
		public long getInstanceId( ) 
		{
			return instanceId;
		}
		
		public  void setInstanceId(long _instanceId)  
		{
			instanceId = _instanceId;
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
			// 8 for instanceId and 4 for errCode.
			return 0
				+ 8
				+ 4
			;;
		}
		
		public int GetFullPackBufSize( ) 
		{
			// 10 is the 8-byte instanceId plus the 2 order bytes; with errCode the total is 14,
			// GetBufSize plus 2.
			return 0
				+ 10
				+ 4
			;;
		}
		
		public void ReadUnzipBuf( ALProtocolBuf _buf , int _finalPos)  
		{
			// With a bound 8 bytes past the start, instanceId is read and errCode keeps its
			// earlier value, because the cursor then sits at the bound.
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			instanceId = _buf.getLong( );
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			_buf.putLong( instanceId );
			_buf.putInt( errCode );
		}
		
		public byte[] makeFullPackage( )
		{
			// The size matches GetFullPackBufSize: 12 + 2 = 14.
			ALProtocolBuf _buf = ALProtocolBuf.allocate(this.GetBufSize() + 2);
			_buf.put( getMainOrder( ) );
			_buf.put( getSubOrder( ) );
			PutUnzipBuf( _buf );
			return _buf.getBuf();
		}
		
		/// <summary>
		/// Writes at the current position of the caller's buffer. A null buffer is ignored without
		/// error.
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
			builder.Append( "instanceId" ).Append( ":" ).Append( instanceId.ToString( ) ).Append( ", " );
			builder.Append( "errCode" ).Append( ":" ).Append( errCode.ToString( ) ).Append( ", " );
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
