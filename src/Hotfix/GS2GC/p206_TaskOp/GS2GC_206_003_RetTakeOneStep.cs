/*
 * Carries the 206/3 reply, an error code and a step value, each a 4-byte int. PutUnzipBuf and
 * ReadUnzipBuf handle them in the same order, errCode first, and the make methods allocate their
 * buffers from the fixed sizes below.
 */
using System.Text;
using Common;
using Hotfix;

namespace Hotfix.GS2GC.p206_TaskOp
{
public class GS2GC_206_003_RetTakeOneStep : ALBasicProtocolPack._IALProtocolStructure
{
	private int errCode;
	private int step;

	public GS2GC_206_003_RetTakeOneStep()
	{
		errCode = 0;
		step = 0;
	}

	public GS2GC_206_003_RetTakeOneStep(int _errCode, int _step)
	{
		errCode = _errCode;
		step = _step;
	}

	public byte getMainOrder()
	{
		return 206;
	}

	public byte getSubOrder()
	{
		return 3;
	}

	public int getErrCode()
	{
		return errCode;
	}

	public void setErrCode(int _errCode)
	{
		errCode = _errCode;
	}

	public int getStep()
	{
		return step;
	}

	public void setStep(int _step)
	{
		step = _step;
	}

	public int GetBufSize()
	{
		// Two 4-byte ints give an 8-byte body.
		return 8;
	}

	public int GetFullPackBufSize()
	{
		// The 8-byte body plus the main and sub order bytes make 10.
		return 10;
	}

	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
	{
		// A positive _finalPos bounds the read to an enclosing record: once it is reached, step
		// keeps its prior value. readPackage passes -1, so both ints are always read.
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		errCode = _buf.getInt();
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		step = _buf.getInt();
	}

	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
	{
		_buf.putInt(errCode);
		_buf.putInt(step);
	}

	public byte[] makeFullPackage()
	{
		// This allocates the body size plus two for the order header written just below.
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buffer.put((byte)206);
		buffer.put((byte)3);
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
	{
		// A null buffer returns without writing. Otherwise the output lands at the buffer's
		// current position.
		if (_recBuf == null) return;
		_recBuf.put((byte)206);
		_recBuf.put((byte)3);
		PutUnzipBuf(_recBuf);
	}

	public byte[] makePackage()
	{
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	/// <summary>
	/// The input must be the bare body from makePackage, not a full package, since errCode is read
	/// first.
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
		result.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
		result.Append("step").Append(":").Append(step.ToString()).Append(", ");
		result.Append("}");
		return result.ToString();
	}
}
}
