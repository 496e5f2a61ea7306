/*
 * Carries the list of horses caught so far in the event: an error code followed by a list of horse
 * records, each written with a 4-byte length prefix. The reader mirrors that order and stops at
 * the end mark when one is given. The full package puts the order bytes 202 and 4 in front of the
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
	 * 返回玩家套铃活动进行过程中捉到的坐骑列表
	 */
	public class GS2GC_202_004_RetHorseList : _IALProtocolStructure
	{
		//错误码
		private int errCode;
		//捉到的坐骑，如果spid==0，表示尚未捉到
		private List<TameHorse_HorseInfo> horseList;

		public GS2GC_202_004_RetHorseList()
		{
			errCode = 0;
			// The list starts empty and is appended to by ReadUnzipBuf and addHorseList.
			horseList = new List<TameHorse_HorseInfo>();
		}

		//构造函数 错误码 捉到的坐骑，如果spid==0，表示尚未捉到
		public GS2GC_202_004_RetHorseList( int _errCode, List<TameHorse_HorseInfo> _horseList )
		{
			errCode = _errCode;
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

		//捉到的坐骑，如果spid==0，表示尚未捉到获取参数
		public List<TameHorse_HorseInfo> getHorseList()
		{
			return horseList;
		}
		//捉到的坐骑，如果spid==0，表示尚未捉到添加参数
		public void addHorseList( TameHorse_HorseInfo _horseList)
		{
			horseList.Add( _horseList);
		}
		//获取包体不含包头长度：协议号长度
		public int GetBufSize()
		{
			// The 4 is errCode, then 2 bytes for the count and 20 per horse. For example, 5 horses
			// give 4 + 2 + 100 = 106.
			return (4
				+ (2 + horseList.Count * 20));
		}
	
		//获取包体长度：协议号长度+自己长度
		public int GetFullPackBufSize()
		{
			return (6
				+ (2 + horseList.Count * 20));
		}
	
		//读取包体，不包含包头。
		//注意，在读取变长的时候，如果当前pos位置已经到了finalPos的位置，则直接返回，说明该变长介绍就到此为止
		//当协议增加更多字段时，设计逻辑让持有旧协议的一方可以兼容解析
		public void ReadUnzipBuf(  ALProtocolBuf _buf, int _finalPos) {
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
		
			//读取捉到的坐骑，如果spid==0，表示尚未捉到
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// The signed short count sets how many length-prefixed records follow.
			var horseList_size	= _buf.getShort();
			for( int horseList_i=0; horseList_i < horseList_size ;horseList_i ++)
			{			TameHorse_HorseInfo horseList_value = new TameHorse_HorseInfo();
				var nHorseList_valueTempBufSize  = _buf.getInt();
				var nHorseList_valueStartPos  = _buf.getCurPos();
				// Each record reads up to its own start plus length, and then the outer position
				// jumps to that point.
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

			//捉到的坐骑，如果spid==0，表示尚未捉到
			
			_buf.putShort( (short)horseList.Count);
			int horseList_i;
			for (horseList_i=0; horseList_i < horseList.Count ; horseList_i++)
			{
				TameHorse_HorseInfo horseList_value;
				horseList_value = horseList[ horseList_i];
				// The written length must equal the bytes the record's PutUnzipBuf emits, or the
				// reader will land at the wrong offset.
				_buf.putInt( horseList_value.GetBufSize() );
				horseList_value.PutUnzipBuf(_buf);
			}

		}

		//生成整个包包体,包含协议号
		public byte[] makeFullPackage()
		{
			// The body is preceded by main order 202 and sub order 4.
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() + 2 );
			//写协议号
			_buf.put( (byte)202);
			//写协议包次序号
			_buf.put( (byte)4);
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
			_recBuf.put( (byte)4);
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
			// Reads from the buffer's current position, with no end limit.
			ReadUnzipBuf( _buf, -1);
		}
		//协议对象数据信息对应的字符串
		public override string ToString( )
		{
			System.Text.StringBuilder _strBuf = new System.Text.StringBuilder();
			_strBuf.Append("{");

			

			_strBuf.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			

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
			return 4;
		}
	}
}
