/*
 * Builds and parses the packet for main protocol 208, sub 50. Its whole body is one
 * OnTimeGift_AllInfo object, written as a 4-byte length followed by that object's own bytes.
 * ReadUnzipBuf uses the length to bound the nested parse and then jumps the cursor past it.
 * makePackage allocates exactly GetBufSize bytes, and makeFullPackage adds the header bytes 208
 * and 50.
 */
using ALBasicProtocolPack;
using System.Text;
using System.Collections.Concurrent;
using System.Net.Sockets;

namespace Hotfix.GS2GC.p208_OnTimeGiftOp
{
	public class GS2GC_208_050_OnCrossDay : _IALProtocolStructure
	{
		/// <summary>
		/// Only field. It is created empty by default or stored by reference from the constructor
		/// or setter, and it must not be null when sizing, writing or printing.
		/// </summary>
		private HotfixCommon.OnTimeGift_AllInfo allInfo;

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_208_050_OnCrossDay()
		{
			allInfo = new HotfixCommon.OnTimeGift_AllInfo();
		}

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_208_050_OnCrossDay(HotfixCommon.OnTimeGift_AllInfo _allInfo)
		{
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
		/// 子协议号 50
		/// </summary>
		public byte getSubOrder()
		{
			return 50;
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
			// The body is 4 bytes of length prefix plus the nested size. A nested size of 16 gives
			// a 20-byte body and a 22-byte full packet.
			return 0+(4+allInfo.GetBufSize())
			;
		}

		/// <summary>
		/// 取得整个包占用字节数
		/// </summary>
		public int GetFullPackBufSize()
		{
			return 2+(4+allInfo.GetBufSize());
		}


		/// <summary>
		/// 从未压缩ByteBuffer中解析数值数据.
		/// <param name="_finalPos">当传入的_finalPos大于0时，此参数启用，如果读取到buf的索引已大于此参数，则停止数据解析。此设置用于解析不定长的协议</param>
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// A positive _finalPos that the cursor has already reached skips the whole read.
			// readPackage passes -1, so it always reads.
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}
			// The nested object is read up to start+length, and the cursor is then forced to that
			// end so it sits right after the nested bytes.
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
			// The length written is the same value used as the nested read bound, so the writer
			// and reader must agree on the nested size.
			_buf.putInt(allInfo.GetBufSize());
			allInfo.PutUnzipBuf(_buf);
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public byte[] makeFullPackage()
		{
			ALProtocolBuf recBuf = ALProtocolBuf.allocate(GetBufSize()+2);
			recBuf.put(208);
			recBuf.put(50);
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public void makeFullPackage(ALProtocolBuf _recBuf) 
		{
			// A null buffer is ignored and nothing is written.
			if(_recBuf == null)
			{
				return;
			}
			_recBuf.put(208);
			_recBuf.put(50);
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
			resultBuilder.Append("allInfo").Append(":").Append(allInfo.ToString()).Append(", ");
			resultBuilder.Append("}");
			return resultBuilder.ToString();
		}

	}

}
