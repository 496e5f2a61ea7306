using ALBasicProtocolPack;
using System.Text;
using System.Collections.Concurrent;
using System.Net.Sockets;

namespace Hotfix.GS2GC.p208_OnTimeGiftOp
{
	/// <summary>
	/// Message 208/2 made of two four-byte ints, errCode then id. The body is 8 bytes and the full
	/// packet is 10.
	/// </summary>
	public class GS2GC_208_002_RetTakeReward : _IALProtocolStructure
	{
		/// <summary>
		/// ErrorCode
		/// </summary>
		private int errCode;

		/// <summary>
		/// 礼包id
		/// </summary>
		private int id;

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_208_002_RetTakeReward()
		{
			errCode = 0;
			id = 0;
		}

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_208_002_RetTakeReward(int _errCode, int _id)
		{
			errCode = _errCode;
			id = _id;
		}

		/// <summary>
		/// 主协议号 208
		/// </summary>
		public byte getMainOrder()
		{
			return 208;
		}

		/// <summary>
		/// 子协议号 2
		/// </summary>
		public byte getSubOrder()
		{
			return 2;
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
		/// 取得 礼包id
		/// </summary>
		public int getId()
		{
			return id;
		}		

		/// <summary>
		/// 设置 礼包id
		/// </summary>
		public void setId(int _id)
		{
			id = _id;
		}		

		/// <summary>
		/// 取得占用字节数
		/// </summary>
		public int GetBufSize()
		{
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
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			
			errCode = _buf.getInt();
			// Stops if the enclosing block ends after errCode, leaving id at its previous value.
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			
			id = _buf.getInt();

		}

		/// <summary>
		/// 将本对象所有成员数值放入未压缩byteBuf对象
		/// </summary>
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{ 
			// Field order is fixed by the reader: errCode first, then id. Swapping them would swap
			// the values on the other side.
			_buf.putInt(errCode);			_buf.putInt(id);
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public byte[] makeFullPackage()
		{
			// The allocation holds the header bytes 208 and 2 plus the 8-byte body exactly.
			ALProtocolBuf recBuf = ALProtocolBuf.allocate(GetBufSize()+2);
			recBuf.put(208);
			recBuf.put(2);
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public void makeFullPackage(ALProtocolBuf _recBuf) 
		{
			if(_recBuf == null)
			{
				return;
			}
			_recBuf.put(208);
			_recBuf.put(2);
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
			resultBuilder.Append("id").Append(":").Append(id.ToString()).Append(", ");
			resultBuilder.Append("}");
			return resultBuilder.ToString();
		}

	}

}
