/*
 * Carries the result of making a necklace: an error code followed by the produced item, which is
 * written as a 4-byte length prefix and the item's own body. The full-package form puts the order
 * bytes 201 and 2 in front, and reading mirrors the write order.
 */
using System;
using ALBasicProtocolPack;
using Common;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
	/**
	 * 制作项链返回
	 */
	public class GS2GC_201_002_RetMakeNecklace : _IALProtocolStructure
	{
		//错误码 不能达到要求，材料已经摆放上去了，但是会被返回
		private int errCode;
		//生成的项链
		private Common_ItemInfo resultItem;

		public GS2GC_201_002_RetMakeNecklace()
		{
			errCode = 0;
			// The item is created up front so ReadUnzipBuf can fill it in place.
			resultItem = new Common_ItemInfo();
		}

		//构造函数 错误码 不能达到要求，材料已经摆放上去了，但是会被返回 生成的项链
		public GS2GC_201_002_RetMakeNecklace( int _errCode, Common_ItemInfo _resultItem )
		{
			errCode = _errCode;
			resultItem = _resultItem;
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

		//生成的项链获取参数
		public Common_ItemInfo getResultItem()
		{
			return resultItem;
		}
		//生成的项链设置参数
		public void setResultItem( Common_ItemInfo _resultItem)
		{
			resultItem = _resultItem;
		}
		//获取包体不含包头长度：协议号长度
		public int GetBufSize()
		{
			// Returns a constant 28 for the whole body, so the allocation in makePackage does not
			// depend on what resultItem holds.
			return (28);
		}
	
		//获取包体长度：协议号长度+自己长度
		public int GetFullPackBufSize()
		{
			return (30);
		}
	
		//读取包体，不包含包头。
		//注意，在读取变长的时候，如果当前pos位置已经到了finalPos的位置，则直接返回，说明该变长介绍就到此为止
		//当协议增加更多字段时，设计逻辑让持有旧协议的一方可以兼容解析
		public void ReadUnzipBuf(  ALProtocolBuf _buf, int _finalPos) {
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
		
			//读取生成的项链
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// The length prefix lets the item's reader stop at its boundary and lets the outer
			// position jump past any bytes the reader did not consume.
			var nResultItemTempBufSize  = _buf.getInt();
			var nResultItemStartPos  = _buf.getCurPos();
			resultItem.ReadUnzipBuf( _buf,nResultItemStartPos + nResultItemTempBufSize );
			_buf.setPosition( nResultItemStartPos + nResultItemTempBufSize );
		}

		//写包体，不包含包头。
		public void PutUnzipBuf( ALProtocolBuf _buf)
		{
			//错误码
			
			_buf.putInt( errCode);

			//生成的项链
			
			_buf.putInt( resultItem.GetBufSize() );
			resultItem.PutUnzipBuf(_buf);

		}

		//生成整个包包体,包含协议号
		public byte[] makeFullPackage()
		{
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() + 2 );
			//写协议号
			_buf.put( (byte)201);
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
			_recBuf.put( (byte)201);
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
			

			// The cast to Object calls the item's own ToString through normal virtual dispatch.
			_strBuf.Append("resultItem").Append(":").Append(((Object)resultItem).ToString()).Append(", ");
			

			_strBuf.Append("}");

			return _strBuf.ToString(); 
		}
		//获取协议主序号；
		public byte getMainOrder()
		{
			return 201;
		}

		//获取协议次序号；
		public byte getSubOrder()
		{
			return 2;
		}
	}
}
