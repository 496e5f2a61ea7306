/*
 * Carries the 206/50 notice holding a single activity_score long. It is written and read through
 * an ALProtocolBuf, and a full package adds the bytes 206 and 50 ahead of the 8-byte body.
 */
using System.Text;
using Common;
using Hotfix;

namespace Hotfix.GS2GC.p206_TaskOp
{
public class GS2GC_206_050_OnActivityScoreUpdated : ALBasicProtocolPack._IALProtocolStructure
{
	private long activity_score;

	public GS2GC_206_050_OnActivityScoreUpdated()
	{
		activity_score = 0;
	}

	public GS2GC_206_050_OnActivityScoreUpdated(long _activity_score)
	{
		activity_score = _activity_score;
	}

	public byte getMainOrder()
	{
		return 206;
	}

	public byte getSubOrder()
	{
		return 50;
	}

	public long getActivity_score()
	{
		return activity_score;
	}

	public void setActivity_score(long _activity_score)
	{
		activity_score = _activity_score;
	}

	public int GetBufSize()
	{
		// The one long field gives 8 bytes.
		return 8;
	}

	public int GetFullPackBufSize()
	{
		// Eight body bytes plus the two order bytes make 10.
		return 10;
	}

	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
	{
		// When a positive _finalPos has already been reached, the score keeps its current value.
		// With the -1 from readPackage, it is always read.
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		activity_score = _buf.getLong();
	}

	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
	{
		_buf.putLong(activity_score);
	}

	public byte[] makeFullPackage()
	{
		// The buffer has room for the order header plus the body.
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buffer.put((byte)206);
		buffer.put((byte)50);
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
	{
		// Nothing is written to a null buffer. Otherwise the header and body are appended at its
		// current position.
		if (_recBuf == null) return;
		_recBuf.put((byte)206);
		_recBuf.put((byte)50);
		PutUnzipBuf(_recBuf);
	}

	public byte[] makePackage()
	{
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	/// <summary>
	/// The given bytes are parsed as the body only, matching makePackage output.
	/// </summary>
	public void readPackage(byte[] _buf)
	{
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
		result.Append("activity_score").Append(":").Append(activity_score.ToString()).Append(", ");
		result.Append("}");
		return result.ToString();
	}
}
}
