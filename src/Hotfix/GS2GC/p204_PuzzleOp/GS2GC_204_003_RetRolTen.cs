/*
 * Carries the reply to a ten-roll request: an int error code followed by a list of
 * Puzzle_OneRoleResult records. On the wire the list is a 2-byte count, then each record in list
 * order, each behind its own 4-byte length. PutUnzipBuf writes this layout, and ReadUnzipBuf reads
 * it back, appending to resultList. makeFullPackage writes the order bytes 204 and 3 first,
 * makePackage gives the body alone, and readPackage decodes with no end bound.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 解密投掷十次结果返回 </summary>
	public class GS2GC_204_003_RetRolTen : _IALProtocolStructure
	{
		private int errCode;
		/// <summary>
		/// Shared by reference with whoever passed it to the constructor or received it from
		/// getResultList; addResultList and ReadUnzipBuf both add to this same list.
		/// </summary>
		private List<Puzzle_OneRoleResult> resultList;
		
		public GS2GC_204_003_RetRolTen ()
		{
			//成员变量初始化
			errCode = 0;
			resultList = new List<Puzzle_OneRoleResult>();
		}
		
		public GS2GC_204_003_RetRolTen( int _errCode, List<Puzzle_OneRoleResult> _resultList )
		{
			errCode = _errCode;
			resultList = _resultList;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)3;
		}
		
		public int getErrCode( ) 
		{
			return errCode;
		}
		
		public  void setErrCode(int _errCode)  
		{
			errCode = _errCode;
		}
		
		public List<Puzzle_OneRoleResult> getResultList() 
		{
			return resultList;
		}
		
		public void addResultList(Puzzle_OneRoleResult _resultList) 
		{
			resultList.Add( _resultList );
		}
		
		public int GetBufSize( ) 
		{
			// The fixed part is 4 for errCode and 2 for the count. Each element then adds 4 plus
			// its own size, so three 10-byte results give 6 + 3 × 14 = 48.
			int bufSize = 0
				+ 4
				+ 2
			;;
			for( int i = 0; i < resultList.Count; i++ )
			{
				bufSize += 4 + resultList[i].GetBufSize( );
			}
			return bufSize;
		}
		
		public int GetFullPackBufSize( ) 
		{
			// Two order bytes more than GetBufSize, so 50 in the three-result example.
			int bufSize = 0
				+ 6
				+ 2
			;;
			for( int i = 0; i < resultList.Count; i++ )
			{
				bufSize += 4 + resultList[i].GetBufSize( );
			}
			return bufSize;
		}
		
		public void ReadUnzipBuf( ALProtocolBuf _buf , int _finalPos)  
		{
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			// The count is a signed 16-bit value; zero or a negative value leaves the loop unrun
			// and the list unchanged.
			short resultList_count = _buf.getShort();
			// Elements are appended, not replaced, so decoding into an instance that already holds
			// results keeps the old ones ahead of the new ones.
			for( int i = 0; i < resultList_count; i++ )
			{
				Puzzle_OneRoleResult tempresultList;
				tempresultList = new Puzzle_OneRoleResult();
				int single_datalenresultList = _buf.getInt();
				// Each element's end position bounds its own read. The cursor is then set to that
				// position, so the next length prefix is read from the right place.
				int _finalReadPosresultList = _buf.getCurPos() + single_datalenresultList;
				tempresultList.ReadUnzipBuf( _buf , _finalReadPosresultList );
				_buf.setPosition( _finalReadPosresultList );
				resultList.Add( tempresultList );
			}
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			_buf.putInt( errCode );
			// The count is cast to short to match the 2-byte count that ReadUnzipBuf expects.
			_buf.putShort( (short)resultList.Count );
			for( int i = 0; i < resultList.Count; i++ )
			{
				_buf.putInt( resultList[i].GetBufSize( ) );
				resultList[i].PutUnzipBuf( _buf );
			}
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
			// List<T>.ToString gives the type name, so the elements themselves do not show up in
			// this text.
			builder.Append( "resultList" ).Append( ":" ).Append( resultList.ToString( ) ).Append( ", " );
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
