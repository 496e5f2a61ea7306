/*
 * Carries the 207/55 notice: a nested player-info record followed by a long score. PutUnzipBuf
 * writes the record's size as a 4-byte prefix, then the record, then the score. ReadUnzipBuf uses
 * that prefix both to bound the nested read and to land exactly on the score afterwards.
 * GetBufSize asks the nested record for its size, so friendInfo must not be null when sizing or
 * writing.
 */
using System.Text;
using Common;
using Hotfix;

namespace Hotfix.GS2GC.p207_FruitOp
{
public class GS2GC_207_055_OnFriendScoreNotify : ALBasicProtocolPack._IALProtocolStructure
{
	private Common.Common_PlayerBaseInfo friendInfo;
	private long friendScore;

	public GS2GC_207_055_OnFriendScoreNotify()
	{
		friendInfo = new Common.Common_PlayerBaseInfo();
		friendScore = 0;
	}

	/// <summary>
	/// The info object is stored by reference, so later changes to it through the caller affect
	/// this message.
	/// </summary>
	public GS2GC_207_055_OnFriendScoreNotify(Common.Common_PlayerBaseInfo _friendInfo, long _friendScore)
	{
		friendInfo = _friendInfo;
		friendScore = _friendScore;
	}

	public byte getMainOrder()
	{
		return 207;
	}

	public byte getSubOrder()
	{
		return 55;
	}

	public Common.Common_PlayerBaseInfo getFriendInfo()
	{
		return friendInfo;
	}

	public void setFriendInfo(Common.Common_PlayerBaseInfo _friendInfo)
	{
		friendInfo = _friendInfo;
	}

	public long getFriendScore()
	{
		return friendScore;
	}

	public void setFriendScore(long _friendScore)
	{
		friendScore = _friendScore;
	}

	public int GetBufSize()
	{
		// The body is the score (8), the length prefix (4) and the record's own size. If
		// friendInfo reports 30 bytes, this gives 8 + 34 = 42.
		return 8 + (4 + friendInfo.GetBufSize());
	}

	public int GetFullPackBufSize()
	{
		// The same as GetBufSize plus the two order bytes, so the example gives 44.
		return 10 + (4 + friendInfo.GetBufSize());
	}

	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
	{
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		{
			// The nested record reads only up to _basePos + _curLen. The position is then forced
			// there, so friendScore is read from the right place even if the record consumed fewer
			// bytes.
			int _curLen = _buf.getInt();
			int _basePos = _buf.getCurPos();
			friendInfo.ReadUnzipBuf(_buf, _basePos+_curLen);
			_buf.setPosition(_basePos+_curLen);
		}
		// A record reaching an outer _finalPos stops here, leaving friendScore unchanged.
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		friendScore = _buf.getLong();
	}

	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
	{
		// The prefix must equal what friendInfo.PutUnzipBuf writes, because the reader seeks past
		// the record using this number.
		_buf.putInt(friendInfo.GetBufSize());
		friendInfo.PutUnzipBuf(_buf);
		_buf.putLong(friendScore);
	}

	public byte[] makeFullPackage()
	{
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buffer.put((byte)207);
		buffer.put((byte)55);
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
	{
		// A null buffer returns without writing. Otherwise the output goes at the buffer's current
		// position.
		if (_recBuf == null) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)55);
		PutUnzipBuf(_recBuf);
	}

	public byte[] makePackage()
	{
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void readPackage(byte[] _buf)
	{
		// The input must be the body alone, as makePackage builds it, since reading starts at the
		// length prefix.
		ALBasicProtocolPack.ALProtocolBuf buffer = new ALBasicProtocolPack.ALProtocolBuf(_buf);
		ReadUnzipBuf(buffer, -1);
	}

	public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
	{
		ReadUnzipBuf(_buf, -1);
	}
	
	public override string ToString() 
	{
		StringBuilder result = new StringBuilder();
		result.Append("{");
		result.Append("friendInfo").Append(":").Append(friendInfo.ToString()).Append(", ");
		result.Append("friendScore").Append(":").Append(friendScore.ToString()).Append(", ");
		result.Append("}");
		return result.ToString();
	}
}
}
