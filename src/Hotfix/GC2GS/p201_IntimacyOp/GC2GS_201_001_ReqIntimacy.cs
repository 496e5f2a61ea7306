/*
 * Serializes the client-to-game-server request with order 201/1, which carries no body fields.
 * makeFullPackage is the only path that puts bytes on the wire: it allocates room for the two
 * order bytes, writes 201 and then 1, and PutUnzipBuf adds nothing after them. makePackage returns
 * an empty body. The readPackage overloads decode nothing, because ReadUnzipBuf reads no fields.
 */
using System;
using System.Linq;

namespace Hotfix.GC2GS.p201_IntimacyOp
{
	/// <summary>
	/// 请求亲密度数据
	/// </summary>
	public class GC2GS_201_001_ReqIntimacy : ALBasicProtocolPack._IALProtocolStructure 
	{
		public GC2GS_201_001_ReqIntimacy()
		{
		}

		/** 获取 协议主编号 **/
		public byte getMainOrder(){ return 201;}
		/** 获取 协议子编号 **/
		public byte getSubOrder(){ return 1;}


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
			// With no fields the body size is 0, so GetBufSize() is 2 - 2 = 0 and the full package
			// is 2 bytes.
			return 0 + 2; 
		}

		/// <summary>
		/// 读解压缓冲区
		/// </summary>
		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf,int _finalPos){
		}

		/// <summary>
		/// 写解压缓冲区
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf){
		}


		/// <summary>
		/// 生成完整包含包头包尾的包
		/// </summary>
		public byte[] makeFullPackage(){
			ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
			
			// These literals repeat getMainOrder() and getSubOrder(). Both places must change
			// together, or the bytes sent will not match the order the object reports.
			buffer.put(201);
			buffer.put(1);
			
			PutUnzipBuf(buffer);
			return buffer.getBuf();
		}

		/// <summary>
		/// 生成完整包含包头包尾的包
		/// </summary>
		public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf){
			if(_recBuf == null) { return ;}
			
			_recBuf.put(201);
			_recBuf.put(1);
			
			PutUnzipBuf(_recBuf);
		}

		/// <summary>
		/// 生成只包含包体的包
		/// </summary>
		public byte[] makePackage(){
			// GetBufSize() is 0 here, so this allocates an empty buffer, and PutUnzipBuf writes
			// nothing into it.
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
			// With no fields, the result is always "{}".
			sb.Append("{");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
