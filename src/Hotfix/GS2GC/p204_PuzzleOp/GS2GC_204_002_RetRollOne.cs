/*
 * Carries the server's reply to a single puzzle roll: an int error code and one
 * Puzzle_OneRoleResult, always in that order. PutUnzipBuf writes the body, putting the result's
 * own 4-byte length in front of it, and ReadUnzipBuf reads the same layout back. makePackage
 * returns the body alone, while makeFullPackage writes the order bytes 204 and 2 ahead of it. The
 * readPackage overloads pass -1, so the read has no end bound and both fields are read.
 */
using System;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 解密投掷一次结果返回 </summary>
	public class GS2GC_204_002_RetRollOne : _IALProtocolStructure
	{
		private int errCode;
		/// <summary>
		/// Not null after the default constructor, but the two-argument constructor and setResult
		/// store whatever reference they get; a null here makes GetBufSize and PutUnzipBuf throw.
		/// </summary>
		private Puzzle_OneRoleResult result;
		
		public GS2GC_204_002_RetRollOne ()
		{
			//成员变量初始化
			errCode = 0;
			result = new  Puzzle_OneRoleResult( );
		}
		
		public GS2GC_204_002_RetRollOne( int _errCode, Puzzle_OneRoleResult _result )
		{
			errCode = _errCode;
			result = _result;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)2;
		}
		
		public int getErrCode( ) 
		{
			return errCode;
		}
		
		public  void setErrCode(int _errCode)  
		{
			errCode = _errCode;
		}
		
		public Puzzle_OneRoleResult getResult( ) 
		{
			return result;
		}
		
		public void setResult( Puzzle_OneRoleResult _result) 
		{
			result = _result;
		}
		
		public int GetBufSize( ) 
		{
			// Body size is 4 for errCode, 4 for the length prefix, then the nested size; a 10-byte
			// result gives 4 + 4 + 10 = 18.
			return 0
				+ 4
				+ ( 4 + result.GetBufSize( ) )
			;;
		}
		
		public int GetFullPackBufSize( ) 
		{
			// GetBufSize plus the 2 order bytes, so 20 for a 10-byte result, which is what
			// makeFullPackage allocates.
			return 0
				+ 6
				+ ( 4 + result.GetBufSize( ) )
			;;
		}
		
		public void ReadUnzipBuf( ALProtocolBuf _buf , int _finalPos)  
		{
			// A positive _finalPos bounds the read: once the cursor reaches it, the remaining
			// fields keep their current values, so a shorter payload still decodes. -1 turns the
			// check off.
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			int single_datalen_result = _buf.getInt();
			// End of the nested record. It bounds the nested read, and the cursor is then moved to
			// it, so any bytes the nested reader leaves unread are skipped.
			int _finalReadPosresult = _buf.getCurPos() + single_datalen_result;
			result.ReadUnzipBuf( _buf , _finalReadPosresult );
			_buf.setPosition( _finalReadPosresult );
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			_buf.putInt( errCode );
			// The length goes ahead of the record so the reader can find where the record ends. It
			// must equal the number of bytes the result's PutUnzipBuf writes.
			_buf.putInt( result.GetBufSize( ) );
			result.PutUnzipBuf( _buf );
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
			builder.Append( "result" ).Append( ":" ).Append( result.ToString( ) ).Append( ", " );
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
