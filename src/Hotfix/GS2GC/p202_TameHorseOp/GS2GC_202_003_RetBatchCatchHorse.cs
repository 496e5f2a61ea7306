/*
 * Carries the result of a batch horse catch: an error code, a list of horse-count records and a
 * list of items, in that order. Both lists use a short count followed by length-prefixed entries,
 * so each entry can be skipped as a unit. The full package puts the order bytes 202 and 3 in front
 * of the body. Note that the horses come before the items here, which is the reverse of the
 * single-catch reply.
 */
using System;
using System.Collections.Generic;
using ALBasicProtocolPack;
using Common;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p202_TameHorseOp
{
	/**
	 * 批量捉马返回
	 */
	public class GS2GC_202_003_RetBatchCatchHorse : _IALProtocolStructure
	{
		//错误码 请求了非法的批量捉马数量，可能和活动暂时关闭
		private int errCode;
		//抓到的坐骑
		private List<TameHorse_HorseCount> horseList;
		//抓到的其他东西
		private List<Common_ItemInfo> itemList;

		public GS2GC_202_003_RetBatchCatchHorse()
		{
			errCode = 0;
			// The lists start empty so the reader can append to them.
			horseList = new List<TameHorse_HorseCount>();
			itemList = new List<Common_ItemInfo>();
		}

		//构造函数 错误码 请求了非法的批量捉马数量，可能和活动暂时关闭 抓到的坐骑 抓到的其他东西
		public GS2GC_202_003_RetBatchCatchHorse( int _errCode, List<TameHorse_HorseCount> _horseList, List<Common_ItemInfo> _itemList )
		{
			errCode = _errCode;
			// The given lists are stored by reference, not copied.
			horseList = _horseList;
			itemList = _itemList;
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

		//抓到的坐骑获取参数
		public List<TameHorse_HorseCount> getHorseList()
		{
			return horseList;
		}
		//抓到的坐骑添加参数
		public void addHorseList( TameHorse_HorseCount _horseList)
		{
			horseList.Add( _horseList);
		}
		//抓到的其他东西获取参数
		public List<Common_ItemInfo> getItemList()
		{
			return itemList;
		}
		//抓到的其他东西添加参数
		public void addItemList( Common_ItemInfo _itemList)
		{
			itemList.Add( _itemList);
		}
		//获取包体不含包头长度：协议号长度
		public int GetBufSize()
		{
			// The 4 is errCode. Each list adds 2 bytes for its count, with 20 per horse record and
			// 24 per item. For example, 3 horse records and no items give 4 + 62 + 2 = 68.
			return (4
				+ (2 + horseList.Count * 20)
				+ (2 + itemList.Count * 24));
		}
	
		//获取包体长度：协议号长度+自己长度
		public int GetFullPackBufSize()
		{
			return (6
				+ (2 + horseList.Count * 20)
				+ (2 + itemList.Count * 24));
		}
	
		//读取包体，不包含包头。
		//注意，在读取变长的时候，如果当前pos位置已经到了finalPos的位置，则直接返回，说明该变长介绍就到此为止
		//当协议增加更多字段时，设计逻辑让持有旧协议的一方可以兼容解析
		public void ReadUnzipBuf(  ALProtocolBuf _buf, int _finalPos) {
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
		
			//读取抓到的坐骑
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// The horse list is read first, matching the write order in PutUnzipBuf.
			var horseList_size	= _buf.getShort();
			for( int horseList_i=0; horseList_i < horseList_size ;horseList_i ++)
			{			TameHorse_HorseCount horseList_value = new TameHorse_HorseCount();
				var nHorseList_valueTempBufSize  = _buf.getInt();
				var nHorseList_valueStartPos  = _buf.getCurPos();
				// The end mark passed in is this entry's start plus its length, so the horse-count
				// reader stays inside its own bytes.
				horseList_value.ReadUnzipBuf( _buf,nHorseList_valueStartPos + nHorseList_valueTempBufSize );
				// Skipping to the entry's end keeps the outer reader aligned even if the entry
				// type gains fields later.
				_buf.setPosition( nHorseList_valueStartPos + nHorseList_valueTempBufSize );
			horseList.Add( horseList_value);
		
			}
			//读取抓到的其他东西
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// A body that ends after the horse list leaves itemList unchanged.
			var itemList_size	= _buf.getShort();
			for( int itemList_i=0; itemList_i < itemList_size ;itemList_i ++)
			{			Common_ItemInfo itemList_value = new Common_ItemInfo();
				var nItemList_valueTempBufSize  = _buf.getInt();
				var nItemList_valueStartPos  = _buf.getCurPos();
				itemList_value.ReadUnzipBuf( _buf,nItemList_valueStartPos + nItemList_valueTempBufSize );
				_buf.setPosition( nItemList_valueStartPos + nItemList_valueTempBufSize );
			itemList.Add( itemList_value);
		
			}
		}

		//写包体，不包含包头。
		public void PutUnzipBuf( ALProtocolBuf _buf)
		{
			//错误码
			
			_buf.putInt( errCode);

			//抓到的坐骑
			
			_buf.putShort( (short)horseList.Count);
			// Entries are written in list order, each as its GetBufSize() followed by its body.
			int horseList_i;
			for (horseList_i=0; horseList_i < horseList.Count ; horseList_i++)
			{
				TameHorse_HorseCount horseList_value;
				horseList_value = horseList[ horseList_i];
				_buf.putInt( horseList_value.GetBufSize() );
				horseList_value.PutUnzipBuf(_buf);
			}

			//抓到的其他东西
			
			_buf.putShort( (short)itemList.Count);
			int itemList_i;
			for (itemList_i=0; itemList_i < itemList.Count ; itemList_i++)
			{
				Common_ItemInfo itemList_value;
				itemList_value = itemList[ itemList_i];
				_buf.putInt( itemList_value.GetBufSize() );
				itemList_value.PutUnzipBuf(_buf);
			}

		}

		//生成整个包包体,包含协议号
		public byte[] makeFullPackage()
		{
			// 2 extra bytes are allocated for the order bytes 202 and 3.
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() + 2 );
			//写协议号
			_buf.put( (byte)202);
			//写协议包次序号
			_buf.put( (byte)3);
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
			_recBuf.put( (byte)3);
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
			// The wrapped array must start at errCode and must not include the order bytes.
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
			

			_strBuf.Append("horseList").Append(":").Append(horseList.ToString()).Append(", ");
			

			_strBuf.Append("itemList").Append(":").Append(itemList.ToString()).Append(", ");
			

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
			return 3;
		}
	}
}
