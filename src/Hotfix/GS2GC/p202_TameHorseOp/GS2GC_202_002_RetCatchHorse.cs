/*
 * Carries the reply to a single horse-catch attempt: an error code, a one-byte success flag, a
 * list of items and a list of horses. Each list is written as a short count followed by, for each
 * entry, a 4-byte length and the entry's body. ReadUnzipBuf reads the same sequence back and can
 * stop early at the end mark. The full package puts the order bytes 202 and 2 in front of the
 * body.
 */
using System;
using System.Collections.Generic;
using ALBasicProtocolPack;
using Common;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p202_TameHorseOp
{
	/**
	 *捉马成功返回
	 */
	public class GS2GC_202_002_RetCatchHorse : _IALProtocolStructure
	{
		//错误码
		private int errCode;
		//1表示成功，0表示失败（由于使用了最后一个黄金类型的套铃，全部抓到，但总数量未达到装入坐骑的规定数量）
		private bool catchSuccess;
		//部分物品列表，如果获得坐骑，套铃也要算入内。
		private List<Common_ItemInfo> itemList;
		//获取的坐骑，如果总数量达到，则一定会掉落1匹（现有系统规定的背包容量必定大于3，异常情况出现则部分物品邮件发送）
		private List<TameHorse_HorseInfo> horseList;

		public GS2GC_202_002_RetCatchHorse()
		{
			errCode = 0;
			// Both lists start empty and non-null so the reader can append to them directly.
			catchSuccess = false;
			itemList = new List<Common_ItemInfo>();
			horseList = new List<TameHorse_HorseInfo>();
		}

		//构造函数 错误码 1表示成功，0表示失败（由于使用了最后一个黄金类型的套铃，全部抓到，但总数量未达到装入坐骑的规定数量） 部分物品列表，如果获得坐骑，套铃也要算入内。 获取的坐骑，如果总数量达到，则一定会掉落1匹（现有系统规定的背包容量必定大于3，异常情况出现则部分物品邮件发送）
		public GS2GC_202_002_RetCatchHorse( int _errCode, bool _catchSuccess, List<Common_ItemInfo> _itemList, List<TameHorse_HorseInfo> _horseList )
		{
			errCode = _errCode;
			catchSuccess = _catchSuccess;
			// The given lists are stored by reference, so adds through addItemList or addHorseList
			// change the caller's lists.
			itemList = _itemList;
			horseList = _horseList;
		}

        //获取错误码
        public int getErrCode()
		{
			return errCode;
		}
		//设置错误码
		public void setErrCode( int _errCode)
		{
			errCode = _errCode;
		}

		// 1表示成功，0表示失败（由于使用了最后一个黄金类型的套铃，全部抓到，但总数量未达到装入坐骑的规定数量）获取参数
		public bool getCatchSuccess()
		{
			return catchSuccess;
		}
		//1表示成功，0表示失败（由于使用了最后一个黄金类型的套铃，全部抓到，但总数量未达到装入坐骑的规定数量）设置参数
		public void setCatchSuccess( bool _catchSuccess)
		{
			catchSuccess = _catchSuccess;
		}
		//部分物品列表，如果获得坐骑，套铃也要算入内。获取参数
		public List<Common_ItemInfo> getItemList()
		{
			return itemList;
		}
		//部分物品列表，如果获得坐骑，套铃也要算入内。添加参数
		public void addItemList( Common_ItemInfo _itemList)
		{
			itemList.Add( _itemList);
		}
		//获取的坐骑，如果总数量达到，则一定会掉落1匹（现有系统规定的背包容量必定大于3，异常情况出现则部分物品邮件发送）获取参数
		public List<TameHorse_HorseInfo> getHorseList()
		{
			return horseList;
		}
		//获取的坐骑，如果总数量达到，则一定会掉落1匹（现有系统规定的背包容量必定大于3，异常情况出现则部分物品邮件发送）添加参数
		public void addHorseList( TameHorse_HorseInfo _horseList)
		{
			horseList.Add( _horseList);
		}
		//获取包体不含包头长度：协议号长度
		public int GetBufSize()
		{
			// The 5 is errCode (4 bytes) plus the 1-byte flag. Each list adds a 2-byte count, with
			// 24 per item and 20 per horse. For example, 2 items and 1 horse give 5 + 50 + 22 =
			// 77.
			return (5
				+ (2 + itemList.Count * 24)
				+ (2 + horseList.Count * 20));
		}
	
		//获取包体长度：协议号长度+自己长度
		public int GetFullPackBufSize()
		{
			return (7
				+ (2 + itemList.Count * 24)
				+ (2 + horseList.Count * 20));
		}
	
		//读取包体，不包含包头。
		//注意，在读取变长的时候，如果当前pos位置已经到了finalPos的位置，则直接返回，说明该变长介绍就到此为止
		//当协议增加更多字段时，设计逻辑让持有旧协议的一方可以兼容解析
		public void ReadUnzipBuf(  ALProtocolBuf _buf, int _finalPos) {
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
		
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// Any nonzero byte reads as true, while the writer only ever emits 1 or 0.
			catchSuccess = _buf.get()!=  0;
		
			//读取部分物品列表，如果获得坐骑，套铃也要算入内。
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// The count is read as a signed short; the loop runs that many times and appends to
			// the current list.
			var itemList_size	= _buf.getShort();
			for( int itemList_i=0; itemList_i < itemList_size ;itemList_i ++)
			{			Common_ItemInfo itemList_value = new Common_ItemInfo();
				var nItemList_valueTempBufSize  = _buf.getInt();
				var nItemList_valueStartPos  = _buf.getCurPos();
				// Each item reader is bounded by its own length prefix, so it cannot run into the
				// following entry.
				itemList_value.ReadUnzipBuf( _buf,nItemList_valueStartPos + nItemList_valueTempBufSize );
				// The position is moved to the end of the entry no matter how many bytes the item
				// reader consumed.
				_buf.setPosition( nItemList_valueStartPos + nItemList_valueTempBufSize );
			itemList.Add( itemList_value);
		
			}
			//读取获取的坐骑，如果总数量达到，则一定会掉落1匹（现有系统规定的背包容量必定大于3，异常情况出现则部分物品邮件发送）
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// If the sender's body ended after the item list, the horse list is left as it was.
			var horseList_size	= _buf.getShort();
			for( int horseList_i=0; horseList_i < horseList_size ;horseList_i ++)
			{			TameHorse_HorseInfo horseList_value = new TameHorse_HorseInfo();
				var nHorseList_valueTempBufSize  = _buf.getInt();
				var nHorseList_valueStartPos  = _buf.getCurPos();
				horseList_value.ReadUnzipBuf( _buf,nHorseList_valueStartPos + nHorseList_valueTempBufSize );
				_buf.setPosition( nHorseList_valueStartPos + nHorseList_valueTempBufSize );
			horseList.Add( horseList_value);
		
			}
		}

		//写包体，不包含包头。
		public void PutUnzipBuf( ALProtocolBuf _buf)
		{
			//错误码
			
			_buf.putInt( errCode);

			//1表示成功，0表示失败（由于使用了最后一个黄金类型的套铃，全部抓到，但总数量未达到装入坐骑的规定数量）
			
			_buf.put( (catchSuccess)? ((byte)1) : ((byte)0) );

			//部分物品列表，如果获得坐骑，套铃也要算入内。
			
			_buf.putShort( (short)itemList.Count);
			// The item count is cast to short when written, which must match the getShort read.
			int itemList_i;
			for (itemList_i=0; itemList_i < itemList.Count ; itemList_i++)
			{
				Common_ItemInfo itemList_value;
				itemList_value = itemList[ itemList_i];
				// The length prefix must be the exact number of bytes PutUnzipBuf writes for that
				// item, because the reader jumps by it.
				_buf.putInt( itemList_value.GetBufSize() );
				itemList_value.PutUnzipBuf(_buf);
			}

			//获取的坐骑，如果总数量达到，则一定会掉落1匹（现有系统规定的背包容量必定大于3，异常情况出现则部分物品邮件发送）
			
			_buf.putShort( (short)horseList.Count);
			int horseList_i;
			for (horseList_i=0; horseList_i < horseList.Count ; horseList_i++)
			{
				TameHorse_HorseInfo horseList_value;
				horseList_value = horseList[ horseList_i];
				_buf.putInt( horseList_value.GetBufSize() );
				horseList_value.PutUnzipBuf(_buf);
			}

		}

		//生成整个包包体,包含协议号
		public byte[] makeFullPackage()
		{
			// The main order here is 202 and the sub order is 2; getMainOrder and getSubOrder
			// return the same pair.
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() + 2 );
			//写协议号
			_buf.put( (byte)202);
			//写协议包次序号
			_buf.put( (byte)2);
			//填充包体
			PutUnzipBuf(_buf);
			return _buf.getBuf();
		}
		
		//生成整个包包体，并写入RandomAccessFile
		public void makeFullPackage(ALProtocolBuf _recBuf)
		{
			if (_recBuf == null)
				return;
			_recBuf.put( (byte)202);
			//写协议包次序号
			_recBuf.put( (byte)2);
			//填充包体
			PutUnzipBuf( _recBuf);
		}
		
		//生成包体
		public byte[] makePackage( )
		{
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() );
			//填充包体
			PutUnzipBuf( _buf);
			return _buf.getBuf();
		}
	
		//读取包体
		public void readPackage( byte[] _buf )
		{
			ALProtocolBuf _alBuf = new ALProtocolBuf( _buf);
			// Passing -1 disables the end checks, so both lists are read fully according to their
			// counts.
			ReadUnzipBuf( _alBuf, -1);
		}
		//读取包体
		public void readPackage( ALProtocolBuf _buf )
		{
			ReadUnzipBuf( _buf, -1);
		}
		//协议对象数据信息对应的字符串
		public override string ToString( )
		{
			System.Text.StringBuilder _strBuf = new System.Text.StringBuilder();
			_strBuf.Append("{");

			

			_strBuf.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			

			_strBuf.Append("catchSuccess").Append(":").Append(catchSuccess.ToString()).Append(", ");
			

			_strBuf.Append("itemList").Append(":").Append(itemList.ToString()).Append(", ");
			

			_strBuf.Append("horseList").Append(":").Append(horseList.ToString()).Append(", ");
			

			_strBuf.Append("}");

			return _strBuf.ToString(); 
		}
		//获取协议主序号；
		public byte getMainOrder()
		{
			return 202;
		}

		//获取协议次序号；
		public byte getSubOrder()
		{
			return 2;
		}
	}
}
