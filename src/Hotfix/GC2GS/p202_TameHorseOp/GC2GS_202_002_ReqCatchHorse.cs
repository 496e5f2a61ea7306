/*
 * Encodes and decodes the request with main order 202 and sub order 2, which carries two 64-bit
 * values: an instance id and a position id. PutUnzipBuf writes them in a fixed order, id then
 * positionId, and ReadUnzipBuf reads them back in that same order. GetBufSize counts exactly those
 * bytes, so if a field is added, all three methods must change together.
 */
namespace Hotfix.GC2GS.p202_TameHorseOp{
	// 请求捕获马匹
	// GC2GS_202_002_ReqCatchHorse
	public class GC2GS_202_002_ReqCatchHorse :ALBasicProtocolPack._IALProtocolStructure 
	{
		// 草地马驹实例id
		private long id;
		// 坐标点
		private long positionId;
		public GC2GS_202_002_ReqCatchHorse()
		{
			this.id = 0L; 
			this.positionId = 0L; 
		}

		public GC2GS_202_002_ReqCatchHorse(long _id,long _positionId)
		{
			this.id = _id; 
			this.positionId = _positionId; 
		}

		public byte getMainOrder(){
			return 202;
		}
		public byte getSubOrder(){
			return 2;
		}

		public long getId() {
			return this.id;
		}
		
		public void setId(long _id) {
			this.id = _id;
		}

		public long getPositionId() {
			return this.positionId;
		}
		
		public void setPositionId(long _positionId) {
			this.positionId = _positionId;
		}

		/// <summary>
		/// Two 8-byte longs give a 16-byte body. GetFullPackBufSize adds the 2 order bytes, giving
		/// 18.
		/// </summary>
		public int GetBufSize()
		{
			return 
				+16;
		}
		
		public int GetFullPackBufSize()
		{
			return GetBufSize() + 2;
		}

		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
		{
			// A positive _finalPos bounds the read: once the cursor reaches it, the remaining
			// fields keep their current values. For example, if _finalPos is 8 bytes past the
			// starting position, only id is read and positionId is left unchanged. readPackage
			// passes -1, which disables the check so both fields are read.
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos ) return;
			this.id = _buf.getLong();

			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos ) return;
			this.positionId = _buf.getLong();

		}

		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
		{
			_buf.putLong( this.id );
			_buf.putLong( this.positionId );
		}

		/// <summary>
		/// Allocates the body size plus 2, then writes the main order, the sub order and the body,
		/// so the bytes begin with 202 and 2.
		/// </summary>
		public byte[] makeFullPackage(){
			ALBasicProtocolPack.ALProtocolBuf l_buf = ALBasicProtocolPack.ALProtocolBuf.allocate( GetBufSize() + 2 );
			l_buf.put( getMainOrder() );
			l_buf.put( getSubOrder() );
			PutUnzipBuf( l_buf );
			return l_buf.getBuf();
		}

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
			sb.Append("id").Append(":").Append( this.id.ToString() ).Append(", ");
			sb.Append("positionId").Append(":").Append( this.positionId.ToString() ).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	} 
}
