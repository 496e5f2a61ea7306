/*
 * Builds and parses the reply packet for main protocol 207, sub 1. The packet carries an error
 * code, a plate id, a list of int ids, a list of Fruit_Num entries and a money value, and converts
 * them to and from an ALProtocolBuf. PutUnzipBuf writes the fields in a fixed order and
 * ReadUnzipBuf reads them back in that same order, so the two methods must change together.
 * GetBufSize sizes the body that makePackage allocates. makeFullPackage puts the two header bytes
 * 207 and 1 in front of that body.
 */
using ALBasicProtocolPack;
using System;
using System.Text;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;

namespace Hotfix.GS2GC.p207_FruitOp
{
	public class GS2GC_207_001_RetFruitInit : _IALProtocolStructure
	{
		/// <summary>
		/// ErrorCode
		/// </summary>
		private int errCode;

		/// <summary>
		/// 下一盘Id
		/// </summary>
		private int plateId;

		/// <summary>
		/// 剩余的食物
		/// </summary>
		private List<int> remainFruitList;

		/// <summary>
		/// 已经放上去的食物
		/// </summary>
		private List<HotfixCommon.Fruit_Num> fruitNums;

		/// <summary>
		/// 背包中金币
		/// </summary>
		private int money;

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_207_001_RetFruitInit()
		{
			errCode = 0;
			plateId = 0;
			// The default constructor starts both lists empty so that ReadUnzipBuf and the add
			// methods can append to them without a null check.
			remainFruitList = new List<int>();
			fruitNums = new List<HotfixCommon.Fruit_Num>();
			money = 0;
		}

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_207_001_RetFruitInit(int _errCode, int _plateId, List<int> _remainFruitList, List<HotfixCommon.Fruit_Num> _fruitNums, int _money)
		{
			errCode = _errCode;
			plateId = _plateId;
			// The lists are stored as given, not copied, so later changes by the caller show up in
			// this packet. They must not be null, because the size and write methods read their
			// Count.
			remainFruitList = _remainFruitList;
			fruitNums = _fruitNums;
			money = _money;
		}

		/// <summary>
		/// 主协议号 207
		/// </summary>
		public byte getMainOrder()
		{
			return 207;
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
		/// 取得 下一盘Id
		/// </summary>
		public int getPlateId()
		{
			return plateId;
		}		

		/// <summary>
		/// 设置 下一盘Id
		/// </summary>
		public void setPlateId(int _plateId)
		{
			plateId = _plateId;
		}		

		/// <summary>
		/// 取得 剩余的食物
		/// </summary>
		public List<int> getRemainFruitList()
		{
			return remainFruitList;
		}

				
		/// <summary>
		/// 添加 剩余的食物
		/// </summary>
		public void addRemainFruitList(int _remainFruitList)
		{
			remainFruitList.Add(_remainFruitList);
		}		

		/// <summary>
		/// 取得 已经放上去的食物
		/// </summary>
		public List<HotfixCommon.Fruit_Num> getFruitNums()
		{
			return fruitNums;
		}

				
		/// <summary>
		/// 添加 已经放上去的食物
		/// </summary>
		public void addFruitNums(HotfixCommon.Fruit_Num _fruitNums)
		{
			fruitNums.Add(_fruitNums);
		}		

		/// <summary>
		/// 取得 背包中金币
		/// </summary>
		public int getMoney()
		{
			return money;
		}		

		/// <summary>
		/// 设置 背包中金币
		/// </summary>
		public void setMoney(int _money)
		{
			money = _money;
		}		

		/// <summary>
		/// 取得占用字节数
		/// </summary>
		public int GetBufSize()
		{
			// The body is 12 bytes for the three int fields. Each list then adds a 2-byte count
			// plus its elements: 4 bytes per int and 12 per Fruit_Num. With 3 ids and 2 Fruit_Num
			// entries the body is 12+(2+12)+(2+24)=52.
			return 12+(2+remainFruitList.Count*4)+(2+fruitNums.Count*12)
			;
		}

		/// <summary>
		/// 取得整个包占用字节数
		/// </summary>
		public int GetFullPackBufSize()
		{
			// This is the body size plus the 2 header bytes, so the example above gives 54.
			return 14+(2+remainFruitList.Count*4)+(2+fruitNums.Count*12);
		}


		/// <summary>
		/// 从未压缩ByteBuffer中解析数值数据.
		/// <param name="_finalPos">当传入的_finalPos大于0时，此参数启用，如果读取到buf的索引已大于此参数，则停止数据解析。此设置用于解析不定长的协议</param>
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// When _finalPos is above zero, each check stops parsing once the cursor reaches that
			// bound, and fields not yet read keep their current values. readPackage passes -1, so
			// no check fires.
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			
			errCode = _buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			
			plateId = _buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}
			// Entries are appended rather than replacing earlier ones, so reading into an object
			// that already holds data grows its lists. A zero or negative count reads no entries.
			short listsize4182 = _buf.getShort();
			for (int i = 0; i < listsize4182; i++)
			{
				int tmp4182 = 0;
				tmp4182 = _buf.getInt();
				remainFruitList.Add(tmp4182);
			}
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}
			short listsize4183 = _buf.getShort();
			for (int i = 0; i < listsize4183; i++)
			{
				HotfixCommon.Fruit_Num tmp4183 = new HotfixCommon.Fruit_Num();
				// Each Fruit_Num is preceded by its byte length. The nested reader gets
				// start+length as its end bound, and setPosition then moves the cursor to that end
				// no matter how much the nested reader consumed, which keeps the next entry
				// aligned.
				int tmp4183length = _buf.getInt();
				int tmp4183tmpPos = _buf.getCurPos();
				tmp4183.ReadUnzipBuf(_buf, tmp4183tmpPos + tmp4183length);
				_buf.setPosition(tmp4183tmpPos + tmp4183length);
				fruitNums.Add(tmp4183);
			}
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			
			money = _buf.getInt();

		}

		/// <summary>
		/// 将本对象所有成员数值放入未压缩byteBuf对象
		/// </summary>
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{ 
			// The write order must mirror ReadUnzipBuf: errCode, plateId, the short count and ints
			// of remainFruitList, the short count and length-prefixed Fruit_Num entries, and
			// finally money.
			_buf.putInt(errCode);			_buf.putInt(plateId);			_buf.putShort((short)remainFruitList.Count);
			for(int i = 0;i < remainFruitList.Count;i++)
			{				_buf.putInt(remainFruitList[i]);
			}			_buf.putShort((short)fruitNums.Count);
			for(int i = 0;i < fruitNums.Count;i++)
			{
				_buf.putInt(fruitNums[i].GetBufSize());
				fruitNums[i].PutUnzipBuf(_buf);
			}			_buf.putInt(money);
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public byte[] makeFullPackage()
		{
			// The 2 extra bytes hold the main and sub protocol numbers, which are written before
			// the body.
			ALProtocolBuf recBuf = ALProtocolBuf.allocate(GetBufSize()+2);
			recBuf.put(207);
			recBuf.put(1);
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public void makeFullPackage(ALProtocolBuf _recBuf) 
		{
			// With a null buffer the method returns without writing anything. Otherwise the
			// caller's buffer needs room for the 2 header bytes plus GetBufSize.
			if(_recBuf == null)
			{
				return;
			}
			_recBuf.put(207);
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
			resultBuilder.Append("plateId").Append(":").Append(plateId.ToString()).Append(", ");
			// List<T>.ToString returns the type name, so these two entries show no list contents.
			resultBuilder.Append("remainFruitList").Append(":").Append(remainFruitList.ToString()).Append(", ");
			resultBuilder.Append("fruitNums").Append(":").Append(fruitNums.ToString()).Append(", ");
			resultBuilder.Append("money").Append(":").Append(money.ToString()).Append(", ");
			resultBuilder.Append("}");
			return resultBuilder.ToString();
		}

	}

}
