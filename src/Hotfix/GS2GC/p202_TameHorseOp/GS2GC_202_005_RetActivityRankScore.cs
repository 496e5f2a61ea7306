/*
 * Carries the player's score and rank from the previous event run, together with an error code:
 * three fixed-size fields (int, long, int) in a 16-byte body. ReadUnzipBuf reads them in that
 * order and stops early if the sender's body is shorter. The full package puts the order bytes 202
 * and 5 in front of the body.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p202_TameHorseOp
{
	/**
	 * 给客户端查询的上一届散件积分排行玩家的积分数据（仅上一届活动有此信息）
	 */
	public class GS2GC_202_005_RetActivityRankScore : _IALProtocolStructure
	{
		//错误码 上一次活动进度不是100%，不支持领取散件，请提示玩家
		private int errCode;
		//玩家自己的上一次活动的积分信息，不适合使用散件道具，显示为0即可
		private long score;
		//上一次活动玩家的排行名次，显示用，不支持领取散件。
		private int rank;

		public GS2GC_202_005_RetActivityRankScore()
		{
			// All three fields default to 0, and those values remain if a short body stops the
			// read early.
			errCode = 0;
			score = 0;
			rank = 0;
		}

		//构造函数 错误码 上一次活动进度不是100%，不支持领取散件，请提示玩家 玩家自己的上一次活动的积分信息，不适合使用散件道具，显示为0即可 上一次活动玩家的排行名次，显示用，不支持领取散件。
		public GS2GC_202_005_RetActivityRankScore( int _errCode, long _score, int _rank )
		{
			errCode = _errCode;
			score = _score;
			rank = _rank;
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

		//玩家自己的上一次活动的积分信息，不适合使用散件道具，显示为0即可获取参数
		public long getScore()
		{
			return score;
		}
		//玩家自己的上一次活动的积分信息，不适合使用散件道具，显示为0即可设置参数
		public void setScore( long _score)
		{
			score = _score;
		}
		//上一次活动玩家的排行名次，显示用，不支持领取散件。获取参数
		public int getRank()
		{
			return rank;
		}
		//上一次活动玩家的排行名次，显示用，不支持领取散件。设置参数
		public void setRank( int _rank)
		{
			rank = _rank;
		}
		//获取包体不含包头长度：协议号长度
		public int GetBufSize()
		{
			// 4 bytes for errCode, 8 for score and 4 for rank, for a total of 16.
			return (16);
		}
	
		//获取包体长度：协议号长度+自己长度
		public int GetFullPackBufSize()
		{
			return (18);
		}
	
		//读取包体，不包含包头。
		//注意，在读取变长的时候，如果当前pos位置已经到了finalPos的位置，则直接返回，说明该变长介绍就到此为止
		//当协议增加更多字段时，设计逻辑让持有旧协议的一方可以兼容解析
		public void ReadUnzipBuf(  ALProtocolBuf _buf, int _finalPos) {
			// Each field is guarded separately, so a body holding only errCode and score leaves
			// rank at its previous value.
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
		
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			score = _buf.getLong();
		
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// rank is read as a 4-byte int, matching putInt in PutUnzipBuf.
			rank = _buf.getInt();
		}

		//写包体，不包含包头。
		public void PutUnzipBuf( ALProtocolBuf _buf)
		{
			//错误码
			
			_buf.putInt( errCode);

			//玩家自己的上一次活动的积分信息，不适合使用散件道具，显示为0即可
			
			_buf.putLong( score);

			//上一次活动玩家的排行名次，显示用，不支持领取散件。
			
			_buf.putInt( rank);

		}

		//生成整个包包体,包含协议号
		public byte[] makeFullPackage()
		{
			// The 18-byte buffer holds the two order bytes, 202 and 5, followed by the 16-byte
			// body.
			ALProtocolBuf _buf = ALProtocolBuf.allocate( GetBufSize() + 2 );
			//写协议号
			_buf.put( (byte)202);
			//写协议包次序号
			_buf.put( (byte)5);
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
			_recBuf.put( (byte)5);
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
			// The -1 end mark makes the reader take all three fields from the current position.
			ReadUnzipBuf( _buf, -1);
		}
		//协议对象数据信息对应的字符串
		public override string ToString( )
		{
			System.Text.StringBuilder _strBuf = new System.Text.StringBuilder();
			_strBuf.Append("{");

			

			_strBuf.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			

			_strBuf.Append("score").Append(":").Append(score.ToString()).Append(", ");
			

			_strBuf.Append("rank").Append(":").Append(rank.ToString()).Append(", ");
			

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
			return 5;
		}
	}
}
