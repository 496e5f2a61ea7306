/*
 * Encodes the request with order 201/11, whose body is the 64-bit JewelId followed by one byte for
 * firstShow, 9 bytes in all. PutUnzipBuf and ReadUnzipBuf share this field order, and
 * GetFullPackBufSize reflects the 8 + 1 layout. makeFullPackage writes the order bytes 201 and 11
 * before the body. makePackage and readPackage exchange only the 9-byte body.
 */
using System;
using System.Linq;

namespace Hotfix.GC2GS.p201_IntimacyOp
{
	/// <summary>
	/// 请求宝石数据
	/// </summary>
	public class GC2GS_201_011_ReqJewelList : ALBasicProtocolPack._IALProtocolStructure 
	{
		//玩家宝石实例ID
		private long JewelId;

		//是否第一次打开
		private bool firstShow;

		public GC2GS_201_011_ReqJewelList()
		{
			JewelId=0L;
			firstShow=false;
		}

		public GC2GS_201_011_ReqJewelList(long _JewelId, bool _firstShow)
		{
			JewelId= _JewelId;
			firstShow= _firstShow;
		}

		/** 获取 协议主编号 **/
		public byte getMainOrder(){ return 201;}
		/** 获取 协议子编号 **/
		public byte getSubOrder(){ return 11;}


		/**
		 * 返回 玩家宝石实例ID
		 **/
		public long getJewelId(){ return JewelId; }
		/**
		 * 设置 玩家宝石实例ID
		 **/
		public  void setJewelId(long _JewelId){ JewelId = _JewelId; }

		/**
		 * 返回 是否第一次打开
		 **/
		public bool getFirstShow(){ return firstShow; }
		/**
		 * 设置 是否第一次打开
		 **/
		public  void setFirstShow(bool _firstShow){ firstShow = _firstShow; }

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
			// 8 bytes for the long plus 1 byte for the bool give 9, and then 2 order bytes are
			// added, for 11 in total.
			return 9 + 2; 
		}

		/// <summary>
		/// 读解压缓冲区
		/// </summary>
		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf,int _finalPos){
// A positive _finalPos stops decoding when the position has reached it, so firstShow can be left
// at its prior value if the body ends after JewelId. readPackage passes -1, so both fields are
// read.
if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){ return; }
			JewelId = _buf.getLong();
if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){ return; }
			// Any nonzero byte decodes as true, so values other than 1 are accepted as true.
			firstShow = (_buf.get() != 0);
		}

		/// <summary>
		/// 写解压缓冲区
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf){
			_buf.putLong(JewelId);
			// The bool is always sent as exactly 1 or 0, taking one byte.
			_buf.put((byte)(firstShow ? 1 : 0));
		}


		/// <summary>
		/// 生成完整包含包头包尾的包
		/// </summary>
		public byte[] makeFullPackage(){
			ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
			
			buffer.put(201);
			buffer.put(11);
			
			PutUnzipBuf(buffer);
			return buffer.getBuf();
		}

		/// <summary>
		/// 生成完整包含包头包尾的包
		/// </summary>
		public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf){
			if(_recBuf == null) { return ;}
			
			_recBuf.put(201);
			_recBuf.put(11);
			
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
			sb.Append("JewelId").Append(":").Append(JewelId.ToString()).Append(", ");
			// bool.ToString() gives "True" or "False", so output looks like "{JewelId:8,
			// firstShow:True, }".
			sb.Append("firstShow").Append(":").Append(firstShow.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
