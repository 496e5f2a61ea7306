/*
 * Builds and parses the request with main order 202 and sub order 1, which carries no fields. The
 * body helpers write and read nothing, so a full package holds only the two order bytes and
 * makePackage yields an empty body.
 */
namespace Hotfix.GC2GS.p202_TameHorseOp{
	// 请求列表
	// GC2GS_202_001_ReqGainItemList
	public class GC2GS_202_001_ReqGainItemList :ALBasicProtocolPack._IALProtocolStructure 
	{

		public GC2GS_202_001_ReqGainItemList()
		{
		}

		public byte getMainOrder(){
			return 202;
		}
		public byte getSubOrder(){
			return 1;
		}


		public int GetBufSize()
		{
			return 0;
		}
		
		/// <summary>
		/// Adds the 2 order bytes to the zero-byte body, giving 2.
		/// </summary>
		public int GetFullPackBufSize()
		{
			return GetBufSize() + 2;
		}

		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
			// This is the shared stop rule for bounded reads. With no fields to guard, the method
			// consumes nothing whether or not it returns here.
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
		/// Writes the header into a buffer the caller already holds instead of allocating one. A
		/// null buffer is ignored without error.
		/// </summary>
		public void makeFullPackage( ALBasicProtocolPack.ALProtocolBuf _recBuf )
		{
			if( _recBuf == null ) return;
			_recBuf.put( getMainOrder() );
			_recBuf.put( getSubOrder() );
			PutUnzipBuf( _recBuf );
		}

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
