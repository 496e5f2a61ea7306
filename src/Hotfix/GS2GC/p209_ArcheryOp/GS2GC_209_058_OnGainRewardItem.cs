/*
 * Builds and parses the packet for main protocol 209, sub 58, which carries a list of
 * Common_ItemInfo entries. The list is written as a 16-bit count followed by each entry with its
 * own 4-byte length prefix. The reader uses each prefix to bound the entry's parse and to land on
 * the next entry. makePackage sizes the body with GetBufSize, and makeFullPackage adds the header
 * bytes 209 and 58.
 */
using ALBasicProtocolPack;
using System;
using System.Text;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;

namespace Hotfix.GS2GC.p209_ArcheryOp
{
	public class GS2GC_209_058_OnGainRewardItem : _IALProtocolStructure
	{
		/// <summary>
		/// Created empty by default, or taken by reference from the constructor without copying. It
		/// must not be null, since the sizing and writing methods read its Count.
		/// </summary>
		private List<Common.Common_ItemInfo> itemList;

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_209_058_OnGainRewardItem()
		{
			itemList = new List<Common.Common_ItemInfo>();
		}

		/// <summary>
		/// 构造函数，创建数值类协议
		/// </summary>
		public GS2GC_209_058_OnGainRewardItem(List<Common.Common_ItemInfo> _itemList)
		{
			itemList = _itemList;
		}

		/// <summary>
		/// 主协议号 209
		/// </summary>
		public byte getMainOrder()
		{
			return 209;
		}

		/// <summary>
		/// 子协议号 58
		/// </summary>
		public byte getSubOrder()
		{
			return 58;
		}

		/// <summary>
		/// 取得 奖励列表
		/// </summary>
		public List<Common.Common_ItemInfo> getItemList()
		{
			return itemList;
		}

				
		/// <summary>
		/// 添加 奖励列表
		/// </summary>
		public void addItemList(Common.Common_ItemInfo _itemList)
		{
			itemList.Add(_itemList);
		}		

		/// <summary>
		/// 取得占用字节数
		/// </summary>
		public int GetBufSize()
		{
			// The size is a 2-byte count plus 24 bytes per item. For 3 items the body is 2+72=74
			// bytes and the full packet 76.
			return 0+(2+itemList.Count*24)
			;
		}

		/// <summary>
		/// 取得整个包占用字节数
		/// </summary>
		public int GetFullPackBufSize()
		{
			return 2+(2+itemList.Count*24);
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
			// Items are appended to the existing list, so reading twice into one object
			// accumulates entries. A zero or negative count reads nothing.
			short listsize4180 = _buf.getShort();
			for (int i = 0; i < listsize4180; i++)
			{
				Common.Common_ItemInfo tmp4180 = new Common.Common_ItemInfo();
				// The item's length prefix bounds its parse. setPosition then moves the cursor to
				// the item's end whatever the nested reader consumed, keeping the next item
				// aligned.
				int tmp4180length = _buf.getInt();
				int tmp4180tmpPos = _buf.getCurPos();
				tmp4180.ReadUnzipBuf(_buf, tmp4180tmpPos + tmp4180length);
				_buf.setPosition(tmp4180tmpPos + tmp4180length);
				itemList.Add(tmp4180);
			}
		}

		/// <summary>
		/// 将本对象所有成员数值放入未压缩byteBuf对象
		/// </summary>
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			// The count is cast to a 16-bit short, and each item is preceded by its GetBufSize
			// value, matching the read loop above.
			_buf.putShort((short)itemList.Count);
			for(int i = 0;i < itemList.Count;i++)
			{
				_buf.putInt(itemList[i].GetBufSize());
				itemList[i].PutUnzipBuf(_buf);
			}
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public byte[] makeFullPackage()
		{
			ALProtocolBuf recBuf = ALProtocolBuf.allocate(GetBufSize()+2);
			recBuf.put(209);
			recBuf.put(58);
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		/// <summary>
		/// 生成整个包的byte[]
		/// </summary>
		public void makeFullPackage(ALProtocolBuf _recBuf) 
		{
			// A null buffer makes the method return without writing.
			if(_recBuf == null)
			{
				return;
			}
			_recBuf.put(209);
			_recBuf.put(58);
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
			// List<T>.ToString gives the type name, not the items.
			resultBuilder.Append("itemList").Append(":").Append(itemList.ToString()).Append(", ");
			resultBuilder.Append("}");
			return resultBuilder.ToString();
		}

	}

}
