/*
 * Builds and parses the reply packet for main protocol 208, sub 1. The packet holds an error code
 * plus one OnTimeGift_AllInfo object and moves them to and from an ALProtocolBuf. The nested
 * object is written after a 4-byte length prefix, so the reader can bound its parse and then skip
 * to its end. GetBufSize sizes the body for makePackage, and makeFullPackage adds the header bytes
 * 208 and 1.
 */
using ALBasicProtocolPack;
using System.Text;
using System.Collections.Concurrent;
using System.Net.Sockets;

namespace Hotfix.GS2GC.p208_OnTimeGiftOp
{
	public class GS2GC_208_001_RetOnTimeGiftInit : _IALProtocolStructure
	{
		/// <summary>
		/// ErrorCode
		/// </summary>
		private int errCode;

		/// <summary>
		/// This is the nested payload. The default constructor creates an empty one, and the other
		/// constructor stores the given reference without copying. It must be non-null, because the
		/// sizing, writing and ToString methods call into it.
		/// </summary>
		private HotfixCommon.OnTimeGift_AllInfo allInfo;

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_208_001_RetOnTimeGiftInit()
		{
			errCode = 0;
			allInfo = new HotfixCommon.OnTimeGift_AllInfo();
		}

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_208_001_RetOnTimeGiftInit(int _errCode, HotfixCommon.OnTimeGift_AllInfo _allInfo)
		{
			errCode = _errCode;
			allInfo = _allInfo;
		}

		/// <summary>
		/// 主协议号 208
		/// </summary>
		public byte getMainOrder()
		{
			return 208;
		}

		/// <summary>
		/// 子协议号 1
		/// </summary>
		public byte getSubOrder()
		{
			return 1;
		}

		/// <summary>
		/// 取得 ErrorCode
		/// </summary>
		public int getErrCode()
		{
			return errCode;
		}		

		/// <summary>
		/// 设置 ErrorCode
		/// </summary>
		public void setErrCode(int _errCode)
		{
			errCode = _errCode;
		}		

		/// <summary>
		/// 取得 信息
		/// </summary>
		public HotfixCommon.OnTimeGift_AllInfo getAllInfo()
		{
			return allInfo;
		}		

		/// <summary>
		/// 设置 信息
		/// </summary>
		public void setAllInfo(HotfixCommon.OnTimeGift_AllInfo _allInfo)
		{
			allInfo = _allInfo;
		}		

		/// <summary>
		/// 取得占用字节数
		/// </summary>
		public int GetBufSize()
		{
			// The body is 4 bytes for errCode, 4 for the length prefix, and then the nested
			// object's own size. If allInfo reports 20 bytes, the body is 28 and the full packet
			// 30.
			return 4+(4+allInfo.GetBufSize())
			;
		}

		/// <summary>
		/// 取得整个包占用字节数
		/// </summary>
		public int GetFullPackBufSize()
		{
			return 6+(4+allInfo.GetBufSize());
		}


		/// <summary>
		/// 从未压缩ByteBuffer中解析数值数据.
		/// <param name="_finalPos">当传入的_finalPos大于0时，此参数启用，如果读取到buf的索引已大于此参数，则停止数据解析。此设置用于解析不定长的协议</param>
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// A positive _finalPos stops the parse once the cursor reaches it. readPackage passes
			// -1, which turns these checks off.
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			
			errCode = _buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}			
			// The prefix bounds the nested read at start+length. setPosition afterwards leaves the
			// cursor just past the nested bytes even if the nested reader stopped early.
			int allInfolength = _buf.getInt();
			int allInfotmpPos = _buf.getCurPos();
			allInfo.ReadUnzipBuf(_buf, allInfotmpPos + allInfolength);
			_buf.setPosition(allInfotmpPos + allInfolength);
		}

		/// <summary>
		/// 将本对象所有成员数值放入未压缩byteBuf对象
		/// </summary>
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{ 
			// The prefix written here is the nested GetBufSize value, which ReadUnzipBuf later
			// uses as the nested end bound.
			_buf.putInt(errCode);			_buf.putInt(allInfo.GetBufSize());
			allInfo.PutUnzipBuf(_buf);
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public byte[] makeFullPackage()
		{
			ALProtocolBuf recBuf = ALProtocolBuf.allocate(GetBufSize()+2);
			recBuf.put(208);
			recBuf.put(1);
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public void makeFullPackage(ALProtocolBuf _recBuf) 
		{
			// With a null buffer the method returns and nothing is written.
			if(_recBuf == null)
			{
				return;
			}
			_recBuf.put(208);
			_recBuf.put(1);
			PutUnzipBuf(_recBuf);
		}

		/// <summary>
		/// 生成协议对象的byte[]，不含包头
		/// </summary>
		public byte[] makePackage()
		{
			ALProtocolBuf recBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		/// <summary>
		/// 解析协议对象
		/// </summary>
		public void readPackage(byte[] _buf)
		{
			ALProtocolBuf recBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(recBuf, -1);
		}

		/// <summary>
		/// 解析协议对象
		/// </summary>
		public void readPackage(ALProtocolBuf _buf)
		{
			ReadUnzipBuf(_buf, -1);
		}

		override public string ToString()
		{
			StringBuilder resultBuilder = new StringBuilder();
			resultBuilder.Append("{");
			resultBuilder.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			resultBuilder.Append("allInfo").Append(":").Append(allInfo.ToString()).Append(", ");
			resultBuilder.Append("}");
			return resultBuilder.ToString();
		}

	}

}
