/*
 * Builds and parses the packet for main protocol 209, sub 59, whose only field is one 64-bit
 * chapter id. PutUnzipBuf writes that long and ReadUnzipBuf reads it back. makeFullPackage
 * prefixes the header bytes 209 and 59.
 */
using ALBasicProtocolPack;
using System.Text;
using System.Collections.Concurrent;
using System.Net.Sockets;

namespace Hotfix.GS2GC.p209_ArcheryOp
{
	public class GS2GC_209_059_OnPlayingRewardChapterChg : _IALProtocolStructure
	{
		/// <summary>
		/// A long, so it takes 8 bytes on the wire.
		/// </summary>
		private long chapterId;

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_209_059_OnPlayingRewardChapterChg()
		{
			chapterId = 0;
		}

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_209_059_OnPlayingRewardChapterChg(long _chapterId)
		{
			chapterId = _chapterId;
		}

		/// <summary>
		/// 主协议号 209
		/// </summary>
		public byte getMainOrder()
		{
			return 209;
		}

		/// <summary>
		/// 子协议号 59
		/// </summary>
		public byte getSubOrder()
		{
			return 59;
		}

		/// <summary>
		/// 取得 当前章节id
		/// </summary>
		public long getChapterId()
		{
			return chapterId;
		}		

		/// <summary>
		/// 设置 当前章节id
		/// </summary>
		public void setChapterId(long _chapterId)
		{
			chapterId = _chapterId;
		}		

		/// <summary>
		/// 取得占用字节数
		/// </summary>
		public int GetBufSize()
		{
			// The body is 8 bytes for the single long. The full packet is 10, adding the two
			// header bytes.
			return 8;
		}

		/// <summary>
		/// 取得整个包占用字节数
		/// </summary>
		public int GetFullPackBufSize()
		{
			return 10;
		}


		/// <summary>
		/// 从未压缩ByteBuffer中解析数值数据.
		/// <param name="_finalPos">当传入的_finalPos大于0时，此参数启用，如果读取到buf的索引已大于此参数，则停止数据解析。此设置用于解析不定长的协议</param>
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// If a positive _finalPos has already been reached, the read is skipped and chapterId
			// keeps its value. readPackage passes -1, so it always reads.
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			
			chapterId = _buf.getLong();

		}

		/// <summary>
		/// 将本对象所有成员数值放入未压缩byteBuf对象
		/// </summary>
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{ 
			_buf.putLong(chapterId);
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public byte[] makeFullPackage()
		{
			// Allocates 8+2 bytes, writes the main and sub numbers, then the long.
			ALProtocolBuf recBuf = ALProtocolBuf.allocate(GetBufSize()+2);
			recBuf.put(209);
			recBuf.put(59);
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public void makeFullPackage(ALProtocolBuf _recBuf) 
		{
			// A null buffer means nothing is written.
			if(_recBuf == null)
			{
				return;
			}
			_recBuf.put(209);
			_recBuf.put(59);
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

			resultBuilder.Append("chapterId").Append(":").Append(chapterId.ToString()).Append(", ");
			resultBuilder.Append("}");
			return resultBuilder.ToString();
		}

	}

}
