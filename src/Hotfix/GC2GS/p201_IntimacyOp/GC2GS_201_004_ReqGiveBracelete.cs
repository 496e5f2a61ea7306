/*
 * Handles the request with order 201/4, whose body holds two 64-bit values, id and then consortId.
 * PutUnzipBuf and ReadUnzipBuf use that same field order. GetFullPackBufSize reports 16 body bytes
 * plus 2 order bytes to match. makeFullPackage writes 201 and 4, then the body. makePackage
 * returns only the 16-byte body, and readPackage expects that body-only form as input.
 */
using System;
using System.Linq;

namespace Hotfix.GC2GS.p201_IntimacyOp
{
	/// <summary>
	/// 赠送镯子
	/// </summary>
	public class GC2GS_201_004_ReqGiveBracelete : ALBasicProtocolPack._IALProtocolStructure 
	{
		//玩家镯子实例ID
		private long id;

		//伴侣角色ID
		private long consortId;

		public GC2GS_201_004_ReqGiveBracelete()
		{
			id=0L;
			consortId=0L;
		}

		public GC2GS_201_004_ReqGiveBracelete(long _id, long _consortId)
		{
			id= _id;
			consortId= _consortId;
		}

		/** 获取 协议主编号 **/
		public byte getMainOrder(){ return 201;}
		/** 获取 协议子编号 **/
		public byte getSubOrder(){ return 4;}


		/**
		 * 返回 玩家镯子实例ID
		 **/
		public long getId(){ return id; }
		/**
		 * 设置 玩家镯子实例ID
		 **/
		public  void setId(long _id){ id = _id; }

		/**
		 * 返回 伴侣角色ID
		 **/
		public long getConsortId(){ return consortId; }
		/**
		 * 设置 伴侣角色ID
		 **/
		public  void setConsortId(long _consortId){ consortId = _consortId; }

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
			// 8 bytes for id plus 8 for consortId. This number must change if a field is added,
			// because every allocate call is sized from it.
			return 16 + 2; 
		}

		/// <summary>
		/// 读解压缓冲区
		/// </summary>
		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf,int _finalPos){
// Each check runs only when _finalPos is positive. It stops decoding once the position has reached
// _finalPos, leaving later fields untouched. readPackage passes -1, so in that path both fields
// are always read.
if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){ return; }
			id = _buf.getLong();
if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){ return; }
			consortId = _buf.getLong();
		}

		/// <summary>
		/// 写解压缓冲区
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf){
			// The write order must mirror ReadUnzipBuf. Swapping these two lines would make the
			// receiver read consortId as id.
			_buf.putLong(id);
			_buf.putLong(consortId);
		}


		/// <summary>
		/// 生成完整包含包头包尾的包
		/// </summary>
		public byte[] makeFullPackage(){
			ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
			
			buffer.put(201);
			buffer.put(4);
			
			PutUnzipBuf(buffer);
			return buffer.getBuf();
		}

		/// <summary>
		/// 生成完整包含包头包尾的包
		/// </summary>
		public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf){
			// A null buffer returns at once, and nothing is written.
			if(_recBuf == null) { return ;}
			
			_recBuf.put(201);
			_recBuf.put(4);
			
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
			// With id 5 and consortId 9, the output is "{id:5, consortId:9, }", including the
			// trailing comma and space.
			sb.Append("id").Append(":").Append(id.ToString()).Append(", ");
			sb.Append("consortId").Append(":").Append(consortId.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
