/*
 * Represents the request with main order 204 and sub order 110, which carries no fields. Its full
 * package is only the two order bytes, and reading consumes nothing.
 */
namespace Hotfix.GC2GS.p204_PuzzleDiamondOp{
	// 请求事件挂载
	// GC2GS_204_110_ReqEnterPuzzle
	public class GC2GS_204_110_ReqEnterPuzzle :ALBasicProtocolPack._IALProtocolStructure 
	{

		public GC2GS_204_110_ReqEnterPuzzle()
		{
		}

		public byte getMainOrder(){
			return 204;
		}
		public byte getSubOrder(){
			return 110;
		}


		/// <summary>
		/// No fields, so the body is 0 bytes and the full package is 2.
		/// </summary>
		public int GetBufSize()
		{
			return 
				+0;
		}
		
		public int GetFullPackBufSize()
		{
			return GetBufSize() + 2;
		}

		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
			// Bounded-read check; with no fields there is nothing after it to skip.
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos ) return;			
		}

		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
		}

		public byte[] makeFullPackage(){
			ALBasicProtocolPack.ALProtocolBuf l_buf = ALBasicProtocolPack.ALProtocolBuf.allocate( GetBufSize() + 2 );
			l_buf.put( getMainOrder() );
			l_buf.put( getSubOrder() );
			PutUnzipBuf( l_buf );
			return l_buf.getBuf();
		}

		/// <summary>
		/// Appends 204 and 110 to the caller's buffer. A null buffer is ignored.
		/// </summary>
		public void makeFullPackage( ALBasicProtocolPack.ALProtocolBuf _recBuf )
		{
			if( _recBuf == null ) return;
			_recBuf.put( getMainOrder() );
			_recBuf.put( getSubOrder() );
			PutUnzipBuf( _recBuf );
		}

		/// <summary>
		/// Returns an empty body built from a zero-size allocation.
		/// </summary>
		public byte[] makePackage() 
		{
			ALBasicProtocolPack.ALProtocolBuf l_buf = ALBasicProtocolPack.ALProtocolBuf.allocate( GetBufSize() );
			PutUnzipBuf( l_buf );
			return l_buf.getBuf();
		}
		
		public void readPackage( byte[] _buf )
		{
			ALBasicProtocolPack.ALProtocolBuf l_buf = new ALBasicProtocolPack.ALProtocolBuf( _buf );
			
			ReadUnzipBuf( l_buf, -1 );
		}
		
		public void readPackage( ALBasicProtocolPack.ALProtocolBuf _buf )
		{	
			ReadUnzipBuf( _buf, -1 );
		}
		
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("{");
			
			sb.Append("}");
			return sb.ToString();
		}
	} 
}
