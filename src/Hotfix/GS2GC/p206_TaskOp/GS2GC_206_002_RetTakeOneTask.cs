/*
 * Carries the 206/2 reply, an error code plus a task id, and moves it through an ALProtocolBuf.
 * PutUnzipBuf writes errCode and then taskId, ReadUnzipBuf reads them in the same order, and the
 * make methods size their buffers from GetBufSize.
 */
using System.Text;
using Common;
using Hotfix;

namespace Hotfix.GS2GC.p206_TaskOp
{
public class GS2GC_206_002_RetTakeOneTask : ALBasicProtocolPack._IALProtocolStructure
{
	private int errCode;
	private long taskId;

	public GS2GC_206_002_RetTakeOneTask()
	{
		errCode = 0;
		taskId = 0;
	}

	public GS2GC_206_002_RetTakeOneTask(int _errCode, long _taskId)
	{
		errCode = _errCode;
		taskId = _taskId;
	}

	public byte getMainOrder()
	{
		return 206;
	}

	public byte getSubOrder()
	{
		return 2;
	}

	public int getErrCode()
	{
		return errCode;
	}

	public void setErrCode(int _errCode)
	{
		errCode = _errCode;
	}

	public long getTaskId()
	{
		return taskId;
	}

	public void setTaskId(long _taskId)
	{
		taskId = _taskId;
	}

	public int GetBufSize()
	{
		// errCode takes 4 bytes and taskId takes 8, so the body is always 12 bytes.
		return 12;
	}

	public int GetFullPackBufSize()
	{
		// Twelve body bytes plus the two order bytes make 14.
		return 14;
	}

	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
	{
		// With a positive _finalPos, reading stops once that end is reached, and any unread field
		// keeps its current value. The -1 passed by readPackage reads both fields.
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		errCode = _buf.getInt();
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		taskId = _buf.getLong();
	}

	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
	{
		_buf.putInt(errCode);
		_buf.putLong(taskId);
	}

	public byte[] makeFullPackage()
	{
		// The two extra bytes hold 206 and 2 ahead of the body.
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buffer.put((byte)206);
		buffer.put((byte)2);
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
	{
		// A null buffer is skipped silently. Otherwise the header and body are appended at the
		// buffer's current position.
		if (_recBuf == null) return;
		_recBuf.put((byte)206);
		_recBuf.put((byte)2);
		PutUnzipBuf(_recBuf);
	}

	public byte[] makePackage()
	{
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	/// <summary>
	/// This expects the body alone, as makePackage produces it, because reading begins at errCode.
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
		result.Append("taskId").Append(":").Append(taskId.ToString()).Append(", ");
		result.Append("}");
		return result.ToString();
	}
}
}
