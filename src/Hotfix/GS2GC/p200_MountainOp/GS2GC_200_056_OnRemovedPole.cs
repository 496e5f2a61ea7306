/*
 * Tells the client which pole was removed, by id, as a single int under main order 200 and sub
 * order 56. That int is the whole four-byte body, so the full package is six bytes: 200, 56, then
 * the id.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p200_MountainOp
{
	/**
	 * 柱子移除通知
	 * 
	 *  order: 200
	 * 
	 *  sub_Order: 56
	 */

	public class GS2GC_200_056_OnRemovedPole : _IALProtocolStructure
	{
		/// <summary>
		/// An int here, whereas totemId and heroId in this group are longs.
		/// </summary>
		private int poleId;

		public GS2GC_200_056_OnRemovedPole()
		{
			poleId = 0;
		}
		public GS2GC_200_056_OnRemovedPole(int _poleId)
		{
			poleId = _poleId;
		}

		public byte getMainOrder()
		{
			return (byte)200;
		}

		public byte getSubOrder()
		{
			return (byte)56;
		}

		public int getPoleId(){
			return poleId;
		}

		public void setPoleId(int _poleId){
			poleId=_poleId;
		}

		public int GetBufSize()
		{
			int _lenght = 0;

			_lenght += 4;

			return _lenght;
		}

		public int GetFullPackBufSize()
		{
			int _pack_size	= GetBufSize();
			int _head_size	= 1+1;

			return (_head_size + _pack_size);
		}

		public  void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				// If a positive bound has already been reached, poleId keeps its previous value.
				return ;
			}

			poleId=_buf.getInt();//一级动态类型------基型-------poleId

			return ;
		}

		/*
		 * 发送包体, 不带小包头抬头的buf
		 */
		public  void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt(poleId);

		}

		public byte[] makeFullPackage()
		{
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize()+2);

			/// 填写 小包头的 大类小类数据
			_t_buf.put( (byte) 200);

			_t_buf.put( (byte) 56);


			/// 填写 小包的包体数据
			PutUnzipBuf(_t_buf);

			return _t_buf.getBuf();
		}

		//使用已创建的buff填充数据
		public  void makeFullPackage(ALProtocolBuf _recBuf){
			// A null buffer returns with nothing written.
			if(_recBuf == null){
				return;
			}

			/// 填写 小包头的 大类小类数据
			_recBuf.put( (byte) 200);

			_recBuf.put( (byte) 56);


			/// 填写 小包的包体数据
			PutUnzipBuf(_recBuf);
		}

		public  byte[] makePackage()
		{
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize());

			/// 填写 小包的包体数据
			PutUnzipBuf(_t_buf);

			return _t_buf.getBuf();
		}

		public  void readPackage(byte[] _buf)
		{
			ALProtocolBuf _t_buf=new ALProtocolBuf(_buf);
			// Wraps the array in a new ALProtocolBuf and reads the id from its start, so the array
			// must not include the order bytes.
			ReadUnzipBuf(_t_buf,-1);
		}

		public  void readPackage(ALProtocolBuf _buf)
		{
			ReadUnzipBuf(_buf,-1);
		}

		public override string ToString()
		{
			System.Text.StringBuilder _sb = new System.Text.StringBuilder();

			_sb.Append("{");

			// Produces {poleId:N, } with a trailing separator.
			_sb.Append("poleId").Append(":").Append (poleId.ToString()).Append(", ");

			_sb.Append("}");

			return _sb.ToString();
		}

	}

	///  end of root class==========================
}
