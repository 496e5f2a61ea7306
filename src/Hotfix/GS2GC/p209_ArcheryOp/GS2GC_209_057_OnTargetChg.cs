/*
 * Builds and parses the packet for main protocol 209, sub 57. Its body is one Common_TargetInfo
 * object framed by a 4-byte length prefix. The writer emits the prefix from the nested size and
 * then the nested bytes. The reader bounds the nested parse by that prefix and repositions the
 * cursor after it. The header bytes 209 and 57 are added only by makeFullPackage.
 */
using ALBasicProtocolPack;
using System.Text;
using System.Collections.Concurrent;
using System.Net.Sockets;

namespace Hotfix.GS2GC.p209_ArcheryOp
{
	public class GS2GC_209_057_OnTargetChg : _IALProtocolStructure
	{
		/// <summary>
		/// Only field. It is stored by reference from the constructor or setter and must be
		/// non-null for writing, reading and ToString.
		/// </summary>
		private HotfixCommon.Common_TargetInfo targetInfo;

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_209_057_OnTargetChg()
		{
			targetInfo = new HotfixCommon.Common_TargetInfo();
		}

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_209_057_OnTargetChg(HotfixCommon.Common_TargetInfo _targetInfo)
		{
			targetInfo = _targetInfo;
		}

		/// <summary>
		/// 主协议号 209
		/// </summary>
		public byte getMainOrder()
		{
			return 209;
		}

		/// <summary>
		/// 子协议号 57
		/// </summary>
		public byte getSubOrder()
		{
			return 57;
		}

		/// <summary>
		/// 取得 
		/// </summary>
		public HotfixCommon.Common_TargetInfo getTargetInfo()
		{
			return targetInfo;
		}		

		/// <summary>
		/// 设置 
		/// </summary>
		public void setTargetInfo(HotfixCommon.Common_TargetInfo _targetInfo)
		{
			targetInfo = _targetInfo;
		}		

		/// <summary>
		/// 取得占用字节数
		/// </summary>
		public int GetBufSize()
		{
			// This is a fixed 36 bytes and is not computed from targetInfo. makePackage therefore
			// allocates 36 bytes, and makeFullPackage 38, whatever the nested object reports.
			return 36;
		}

		/// <summary>
		/// 取得整个包占用字节数
		/// </summary>
		public int GetFullPackBufSize()
		{
			return 38;
		}


		/// <summary>
		/// 从未压缩ByteBuffer中解析数值数据.
		/// <param name="_finalPos">当传入的_finalPos大于0时，此参数启用，如果读取到buf的索引已大于此参数，则停止数据解析。此设置用于解析不定长的协议</param>
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}
			// The nested parse is bounded at start+length, then setPosition moves the cursor to
			// that end so later reads start after the nested bytes.
			int targetInfolength = _buf.getInt();
			int targetInfotmpPos = _buf.getCurPos();
			targetInfo.ReadUnzipBuf(_buf, targetInfotmpPos + targetInfolength);
			_buf.setPosition(targetInfotmpPos + targetInfolength);
		}

		/// <summary>
		/// 将本对象所有成员数值放入未压缩byteBuf对象
		/// </summary>
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			// The prefix is taken from the nested GetBufSize, the same value the reader uses as
			// its bound.
			_buf.putInt(targetInfo.GetBufSize());
			targetInfo.PutUnzipBuf(_buf);
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public byte[] makeFullPackage()
		{
			ALProtocolBuf recBuf = ALProtocolBuf.allocate(GetBufSize()+2);
			recBuf.put(209);
			recBuf.put(57);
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
			_recBuf.put(209);
			_recBuf.put(57);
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
			resultBuilder.Append("targetInfo").Append(":").Append(targetInfo.ToString()).Append(", ");
			resultBuilder.Append("}");
			return resultBuilder.ToString();
		}

	}

}
