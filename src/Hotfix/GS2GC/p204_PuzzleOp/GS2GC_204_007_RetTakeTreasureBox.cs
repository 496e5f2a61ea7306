/*
 * Reply to taking a treasure box: an int errCode, then a long instanceId, 12 body bytes. This is
 * the reverse of the field order in the help-summons reply under the same main order 204.
 * makeFullPackage writes the order bytes 204 and 7 ahead of the body, while makePackage and
 * readPackage work on the body alone. ReadUnzipBuf stops early when a positive end bound is
 * reached.
 */
using System;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 拾取密宝返回 </summary>
	public class GS2GC_204_007_RetTakeTreasureBox : _IALProtocolStructure
	{
		private int errCode;
		private long instanceId;
		
		public GS2GC_204_007_RetTakeTreasureBox ()
		{
			//成员变量初始化
			errCode = 0;
			instanceId = 0;
		}
		
		public GS2GC_204_007_RetTakeTreasureBox( int _errCode, long _instanceId )
		{
			errCode = _errCode;
			instanceId = _instanceId;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)7;
		}
		
		public int getErrCode( ) 
		{
			return errCode;
		}
		
		public  void setErrCode(int _errCode)  
		{
			errCode = _errCode;
		}
		
		public long getInstanceId( ) 
		{
			return instanceId;
		}
		
		public  void setInstanceId(long _instanceId)  
		{
			instanceId = _instanceId;
		}
		
		public int GetBufSize( ) 
		{
			// 4 for errCode plus 8 for instanceId, 12 in all.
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
			// The same check guards each field, so a bounded read fills fields in order until it
			// hits the bound and leaves the rest unchanged.
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			instanceId = _buf.getLong( );
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			// The order here must match ReadUnzipBuf: errCode first, then instanceId.
			_buf.putInt( errCode );
			_buf.putLong( instanceId );
		}
		
		public byte[] makeFullPackage( )
		{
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
			// Allocates exactly the body; no order bytes are written.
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
			builder.Append( "instanceId" ).Append( ":" ).Append( instanceId.ToString( ) ).Append( ", " );
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
