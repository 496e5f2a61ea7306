/*
 * Carries the server's reply for the intimacy screen: an error code, the intimacy value, the list
 * of unlocked bracelets, the reward count, a nested missing-necklace record and the current grade.
 * PutUnzipBuf writes the fields in a fixed order, and ReadUnzipBuf must read them back in exactly
 * that order. Each list entry and the nested record is written with a 4-byte length prefix, which
 * lets the reader skip any trailing bytes it does not understand. makeFullPackage puts the two
 * order bytes, 201 and 1, in front of the body, while makePackage writes the body alone.
 */
using System;
using System.Collections.Generic;
using ALBasicProtocolPack;
using Common;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
	/**
	 * 亲密度界面信息
	 */
	public class GS2GC_201_001_RetIntimacy : _IALProtocolStructure
	{
		//错误码
		private int errCode;
		//当前已经领取的亲密度数值
		private long intimacy;
		//当前已经解锁的项链信息列表
		private List<Intimacy_BraceletInfo> braceletList;
		//以往已经领取的奖励次数
		private long rewardCount;
		//当前缺失的项链情况，只显示当前达到的亲密度等级对应有的项链，不会为空
		private Intimacy_makeBraceletInfo makeBraceletInfo;
		//当前亲密度等阶
		private long gradeId;

		/// <summary>
		/// Both lists start empty and the nested record is created here, so ReadUnzipBuf can append
		/// to braceletList and call into makeBraceletInfo without null checks.
		/// </summary>
		public GS2GC_201_001_RetIntimacy()
		{
			errCode = 0;
			intimacy = 0;
			braceletList = new List<Intimacy_BraceletInfo>();
			rewardCount = 0;
			makeBraceletInfo = new Intimacy_makeBraceletInfo();
			gradeId = 0;
		}

		//构造函数 错误码 当前已经领取的亲密度数值 当前已经解锁的项链信息列表 以往已经领取的奖励次数 当前缺失的项链情况，只显示当前达到的亲密度等级对应有的项链，不会为空 当前亲密度等阶
		public GS2GC_201_001_RetIntimacy( int _errCode, long _intimacy, List<Intimacy_BraceletInfo> _braceletList, long _rewardCount, Intimacy_makeBraceletInfo _makeBraceletInfo, long _gradeId )
		{
			errCode = _errCode;
			intimacy = _intimacy;
			// The caller's list and nested object are kept by reference, not copied, so later
			// changes on either side are shared.
			braceletList = _braceletList;
			rewardCount = _rewardCount;
			makeBraceletInfo = _makeBraceletInfo;
			gradeId = _gradeId;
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

		//当前已经领取的亲密度数值获取参数
		public long getIntimacy()
		{
			return intimacy;
		}
		//当前已经领取的亲密度数值设置参数
		public void setIntimacy( long _intimacy)
		{
			intimacy = _intimacy;
		}
		//当前已经解锁的项链信息列表获取参数
		public List<Intimacy_BraceletInfo> getBraceletList()
		{
			return braceletList;
		}
		//当前已经解锁的项链信息列表添加参数
		public void addBraceletList( Intimacy_BraceletInfo _braceletList)
		{
			// Appends without checking for duplicates; the written count is braceletList.Count at
			// the time PutUnzipBuf runs.
			braceletList.Add( _braceletList);
		}
		//以往已经领取的奖励次数获取参数
		public long getRewardCount()
		{
			return rewardCount;
		}
		//以往已经领取的奖励次数设置参数
		public void setRewardCount( long _rewardCount)
		{
			rewardCount = _rewardCount;
		}
		//当前缺失的项链情况，只显示当前达到的亲密度等级对应有的项链，不会为空获取参数
		public Intimacy_makeBraceletInfo getMakeBraceletInfo()
		{
			return makeBraceletInfo;
		}
		//当前缺失的项链情况，只显示当前达到的亲密度等级对应有的项链，不会为空设置参数
		public void setMakeBraceletInfo( Intimacy_makeBraceletInfo _makeBraceletInfo)
		{
			makeBraceletInfo = _makeBraceletInfo;
		}
		//当前亲密度等阶获取参数
		public long getGradeId()
		{
			return gradeId;
		}
		//当前亲密度等阶设置参数
		public void setGradeId( long _gradeId)
		{
			gradeId = _gradeId;
		}
		//获取包体不含包头长度：协议号长度
		public int GetBufSize()
		{
			// The 28 is errCode (4 bytes) plus three 8-byte longs: intimacy, rewardCount and
			// gradeId. The 2 is the short list count, and each bracelet adds a fixed 28. The 4 is
			// the length prefix of makeBraceletInfo. For example, three bracelets and a nested
			// size of 10 give 28 + 86 + 14 = 128.
			return (28
				+ (2 + braceletList.Count * 28)
				+ (4 + makeBraceletInfo.GetBufSize()));
		}
	
		//获取包体长度：协议号长度+自己长度
		public int GetFullPackBufSize()
		{
			// This is always GetBufSize() + 2, the extra 2 being the main-order and sub-order
			// bytes.
			return (30
				+ (2 + braceletList.Count * 28)
				+ (4 + makeBraceletInfo.GetBufSize()));
		}
	
		//读取包体，不包含包头。
		//注意，在读取变长的时候，如果当前pos位置已经到了finalPos的位置，则直接返回，说明该变长介绍就到此为止
		//当协议增加更多字段时，设计逻辑让持有旧协议的一方可以兼容解析
		public void ReadUnzipBuf(  ALProtocolBuf _buf, int _finalPos) {
			// A positive _finalPos means the sender's body ends there, so every later field keeps
			// its current value, which is the constructor default on a fresh object. readPackage
			// passes -1, which turns these checks off.
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
		
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			intimacy = _buf.getLong();
		
			//读取当前已经解锁的项链信息列表
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// Entries are appended to the existing list, so reading twice into the same object
			// doubles the bracelets.
			var braceletList_size	= _buf.getShort();
			for( int braceletList_i=0; braceletList_i < braceletList_size ;braceletList_i ++)
			{			Intimacy_BraceletInfo braceletList_value = new Intimacy_BraceletInfo();
				var nBraceletList_valueTempBufSize  = _buf.getInt();
				var nBraceletList_valueStartPos  = _buf.getCurPos();
				// The nested reader gets start plus length as its own end mark, so it stops at the
				// entry's boundary even if it knows fewer fields.
				braceletList_value.ReadUnzipBuf( _buf,nBraceletList_valueStartPos + nBraceletList_valueTempBufSize );
				// Jumping to start + length skips any bytes the nested reader did not consume. For
				// example, a start of 40 and a length of 32 always leave the position at 72.
				_buf.setPosition( nBraceletList_valueStartPos + nBraceletList_valueTempBufSize );
			braceletList.Add( braceletList_value);
		
			}
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			rewardCount = _buf.getLong();
		
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// The same length-prefix-and-jump pattern is used for the single nested record as for
			// the list entries.
			var nMakeBraceletInfoTempBufSize  = _buf.getInt();
			var nMakeBraceletInfoStartPos  = _buf.getCurPos();
			makeBraceletInfo.ReadUnzipBuf( _buf,nMakeBraceletInfoStartPos + nMakeBraceletInfoTempBufSize );
			_buf.setPosition( nMakeBraceletInfoStartPos + nMakeBraceletInfoTempBufSize );
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			gradeId = _buf.getLong();
		}

		//写包体，不包含包头。
		public void PutUnzipBuf( ALProtocolBuf _buf)
		{
			//错误码
			
			_buf.putInt( errCode);

			//当前已经领取的亲密度数值
			
			_buf.putLong( intimacy);

			//当前已经解锁的项链信息列表
			
			_buf.putShort( (short)braceletList.Count);
			// The loop writes each bracelet as its GetBufSize() length followed by its body, which
			// is the layout ReadUnzipBuf expects.
			int braceletList_i;
			for (braceletList_i=0; braceletList_i < braceletList.Count ; braceletList_i++)
			{
				Intimacy_BraceletInfo braceletList_value;
				braceletList_value = braceletList[ braceletList_i];
				_buf.putInt( braceletList_value.GetBufSize() );
				braceletList_value.PutUnzipBuf(_buf);
			}

			//以往已经领取的奖励次数
			
			_buf.putLong( rewardCount);

			//当前缺失的项链情况，只显示当前达到的亲密度等级对应有的项链，不会为空
			
			_buf.putInt( makeBraceletInfo.GetBufSize() );
			makeBraceletInfo.PutUnzipBuf(_buf);

			//当前亲密度等阶
			
			_buf.putLong( gradeId);

		}

		//生成整个包包体,包含协议号
		public byte[] makeFullPackage()
		{
			// The buffer is allocated with 2 extra bytes for the order bytes written in front of
			// the body.
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() + 2 );
			//写协议号
			_buf.put( (byte)201);
			//写协议包次序号
			_buf.put( (byte)1);
			//填充包体
			PutUnzipBuf(_buf);
			return _buf.getBuf();
		}
		
		//生成整个包包体，并写入RandomAccessFile
		public void makeFullPackage(ALProtocolBuf _recBuf)
		{
			if (_recBuf == null)
				return;
			// The caller's buffer receives the order bytes and the body at its current position; a
			// null buffer writes nothing.
			_recBuf.put( (byte)201);
			//写协议包次序号
			_recBuf.put( (byte)1);
			//填充包体
			PutUnzipBuf( _recBuf);
		}
		
		//生成包体
		public byte[] makePackage( )
		{
			// No order bytes are written here, so the result pairs with readPackage, which starts
			// directly at errCode.
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() );
			//填充包体
			PutUnzipBuf( _buf);
			return _buf.getBuf();
		}
	
		//读取包体
		public void readPackage( byte[] _buf )
		{
			ALProtocolBuf _alBuf = new ALProtocolBuf( _buf);
			// Passing -1 turns off the end checks, so every field is read in order from position 0
			// of the wrapped array.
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
			

			_strBuf.Append("intimacy").Append(":").Append(intimacy.ToString()).Append(", ");
			

			_strBuf.Append("braceletList").Append(":").Append(braceletList.ToString()).Append(", ");
			

			_strBuf.Append("rewardCount").Append(":").Append(rewardCount.ToString()).Append(", ");
			

			_strBuf.Append("makeBraceletInfo").Append(":").Append(makeBraceletInfo.ToString()).Append(", ");
			

			_strBuf.Append("gradeId").Append(":").Append(gradeId.ToString()).Append(", ");
			

			_strBuf.Append("}");

			return _strBuf.ToString(); 
		}
		//获取协议主序号；
		public byte getMainOrder()
		{
			// These two values must match the bytes written in makeFullPackage (201 and 1).
			return 201;
		}

		//获取协议次序号；
		public byte getSubOrder()
		{
			return 1;
		}
	}
}
