/*
 * Reply carrying new puzzle-crack log entries: an int error code, then a list of
 * Common_PuzzleCrackLog records. The list travels as a 2-byte count, then each record in list
 * order, each behind its own 4-byte length. PutUnzipBuf writes this layout, ReadUnzipBuf appends
 * the decoded records to newLogList, and both size methods add up the same parts. makeFullPackage
 * writes the order bytes 204 and 11 first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Hotfix.HotfixCommon;
using ALBasicProtocolPack;


namespace Hotfix.GS2GC.p204_PuzzleOp
{
	///<summary> 破译密钥记录返回 </summary>
	public class GS2GC_204_011_RetPuzzleCrackLog : _IALProtocolStructure
	{
		private int errCode;
		/// <summary>
		/// The constructor and getNewLogList share this reference, so changes made to the list
		/// elsewhere change what PutUnzipBuf writes.
		/// </summary>
		private List<Common_PuzzleCrackLog> newLogList;
		
		public GS2GC_204_011_RetPuzzleCrackLog ()
		{
			//成员变量初始化
			errCode = 0;
			newLogList = new List<Common_PuzzleCrackLog>();
		}
		
		public GS2GC_204_011_RetPuzzleCrackLog( int _errCode, List<Common_PuzzleCrackLog> _newLogList )
		{
			errCode = _errCode;
			newLogList = _newLogList;
		}
		
		public byte getMainOrder()
		{
			return (byte)204;
		}
		
		public byte getSubOrder()
		{
			return (byte)11;
		}
		
		public int getErrCode( ) 
		{
			return errCode;
		}
		
		public  void setErrCode(int _errCode)  
		{
			errCode = _errCode;
		}
		
		public List<Common_PuzzleCrackLog> getNewLogList() 
		{
			return newLogList;
		}
		
		public void addNewLogList(Common_PuzzleCrackLog _newLogList) 
		{
			newLogList.Add( _newLogList );
		}
		
		public int GetBufSize( ) 
		{
			// 6 fixed bytes, then 4 plus the entry's size for each entry; two 20-byte entries give
			// 6 + 2 × 24 = 54.
			int bufSize = 0
				+ 4
				+ 2
			;;
			for( int i = 0; i < newLogList.Count; i++ )
			{
				bufSize += 4 + newLogList[i].GetBufSize( );
			}
			return bufSize;
		}
		
		public int GetFullPackBufSize( ) 
		{
			// The same sum plus the 2 order bytes, 56 in the two-entry example.
			int bufSize = 0
				+ 6
				+ 2
			;;
			for( int i = 0; i < newLogList.Count; i++ )
			{
				bufSize += 4 + newLogList[i].GetBufSize( );
			}
			return bufSize;
		}
		
		public void ReadUnzipBuf( ALProtocolBuf _buf , int _finalPos)  
		{
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			errCode = _buf.getInt( );
			if( _finalPos > 0 && _buf.getCurPos( ) >= _finalPos )return ;
			// A signed 16-bit count; zero or a negative value reads no entries.
			short newLogList_count = _buf.getShort();
			for( int i = 0; i < newLogList_count; i++ )
			{
				Common_PuzzleCrackLog tempnewLogList;
				tempnewLogList = new Common_PuzzleCrackLog();
				// Per-entry length prefix; the end it gives bounds that entry's own read.
				int single_datalennewLogList = _buf.getInt();
				int _finalReadPosnewLogList = _buf.getCurPos() + single_datalennewLogList;
				tempnewLogList.ReadUnzipBuf( _buf , _finalReadPosnewLogList );
				// Jumping to the end keeps the next length prefix aligned even when the entry
				// reader consumed fewer bytes.
				_buf.setPosition( _finalReadPosnewLogList );
				// Entries are appended, so reading into a non-empty list keeps the earlier entries
				// in front.
				newLogList.Add( tempnewLogList );
			}
		}
		
		public void PutUnzipBuf( ALProtocolBuf _buf ) 
		{
			_buf.putInt( errCode );
			_buf.putShort( (short)newLogList.Count );
			for( int i = 0; i < newLogList.Count; i++ )
			{
				// This length must equal what the entry's PutUnzipBuf writes, or the reader's jump
				// will not land on the next prefix.
				_buf.putInt( newLogList[i].GetBufSize( ) );
				newLogList[i].PutUnzipBuf( _buf );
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
			// List<T>.ToString gives the type name, not the entries.
			builder.Append( "newLogList" ).Append( ":" ).Append( newLogList.ToString( ) ).Append( ", " );
			builder.Append( "}" );
			return builder.ToString( );
		}
	}
}
