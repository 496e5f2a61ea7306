/*
 * Handles the request with order 202/3, whose body is a single 64-bit id. PutUnzipBuf writes that
 * long and ReadUnzipBuf reads it back, and GetFullPackBufSize counts its 8 bytes plus the 2 order
 * bytes. makeFullPackage writes 202 and 3, then the id. makePackage and readPackage carry only the
 * 8-byte body.
 */
using System;
using System.Linq;

namespace Hotfix.GC2GS.p202_TameHorseOp
{
	/// <summary>
	/// 抓捕马匹
	/// </summary>
	public class GC2GS_202_003_ReqBatchCatchHorse : ALBasicProtocolPack._IALProtocolStructure 
	{
		//抓捕一次id
		private long id;

		public GC2GS_202_003_ReqBatchCatchHorse()
		{
			id=0L;
		}

		public GC2GS_202_003_ReqBatchCatchHorse(long _id)
		{
			id= _id;
		}

		/** 获取 协议主编号 **/
		public byte getMainOrder(){ return 202;}
		/** 获取 协议子编号 **/
		public byte getSubOrder(){ return 3;}


		/**
		 * 返回 id
		 **/
		public long getId(){ return id; }
		/**
		 * 设置 id
		 **/
		public  void setId(long _id){ id = _id; }

		/// <summary>
		/// 获取包体长度
		/// </summary>
		public int GetBufSize(){ 
			return GetFullPackBufSize() - 2;
		}
		/// <summary>
		/// 返回 整包 (包长 + 包体 )的预分配长度 ： = GetBufSize() + 2
		/// </summary>
		public int GetFullPackBufSize(){ 
			// One long field gives an 8-byte body. The 2 extra bytes are the order bytes, so
			// makeFullPackage allocates 10.
			return 8 + 2; 
		}

		/// <summary>
		/// 读解压缓冲区
		/// </summary>
		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf,int _finalPos){
// With a positive _finalPos already reached, id is not read and keeps its current value.
// readPackage passes -1, so id is always read on that path.
if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){ return; }
			id = _buf.getLong();
		}

		/// <summary>
		/// 写解压缓冲区
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf){
			// The only body content. Adding a field here also requires matching code in
			// ReadUnzipBuf and a new size in GetFullPackBufSize.
			_buf.putLong(id);
		}


		/// <summary>
		/// 生成完整包含包头包尾的包
		/// </summary>
		public byte[] makeFullPackage(){
			ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
			
			buffer.put(202);
			buffer.put(3);
			
			PutUnzipBuf(buffer);
			return buffer.getBuf();
		}

		/// <summary>
		/// 生成完整包含包头包尾的包
		/// </summary>
		public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf){
			if(_recBuf == null) { return ;}
			
			_recBuf.put(202);
			_recBuf.put(3);
			
			PutUnzipBuf(_recBuf);
		}

		/// <summary>
		/// 生成只包含包体的包
		/// </summary>
		public byte[] makePackage(){
			ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(buffer);
			return buffer.getBuf();
		}

		/// <summary>
		/// 根据不带包头ID的包体数据包进行包体数据填充,不设置压缩
		/// </summary>
		public void readPackage(byte[] _buf){
			ALBasicProtocolPack.ALProtocolBuf buffer = new ALBasicProtocolPack.ALProtocolBuf(_buf);
			ReadUnzipBuf(buffer, -1);
		}
		/// <summary>
		/// 根据不带包头ID的包体数据包进行包体数据填充,不设置压缩
		/// </summary>
		public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf){
			ReadUnzipBuf(_buf, -1);
		}

		public override String ToString(){
			var sb = new System.Text.StringBuilder();
			sb.Append("{");
			// With id 42, the output is "{id:42, }", including the trailing separator.
			sb.Append("id").Append(":").Append(id.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
