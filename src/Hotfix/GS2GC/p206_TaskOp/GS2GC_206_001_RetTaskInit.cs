/*
 * Carries one reply of order group 206, sub-order 1, and converts it to and from a flat byte
 * layout through an ALProtocolBuf. PutUnzipBuf writes the fields in a fixed order, and
 * ReadUnzipBuf reads them back in that same order, so the two must always change together.
 * GetBufSize predicts the body length so the make methods can allocate a buffer of the right size.
 * The full-package variants put the order bytes 206 and 1 ahead of the body. Each task entry is
 * written with a length prefix, which lets the reader skip any bytes the entry itself does not
 * consume.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common;
using Hotfix;

namespace Hotfix.GS2GC.p206_TaskOp
{
public class GS2GC_206_001_RetTaskInit : ALBasicProtocolPack._IALProtocolStructure
{
	private int errCode;
	private long activity_score;
	/// <summary>
	/// ReadUnzipBuf appends to this list, so reading into an object that already holds entries
	/// keeps the old ones.
	/// </summary>
	private System.Collections.Generic.List<Hotfix.HotfixCommon.Task_Info> taskList;
	private System.Collections.Generic.List<long> takenStepList;
	private int finalStepCount;

	public GS2GC_206_001_RetTaskInit()
	{
		errCode = 0;
		activity_score = 0;
		taskList = new System.Collections.Generic.List<Hotfix.HotfixCommon.Task_Info>();
		takenStepList = new System.Collections.Generic.List<long>();
		finalStepCount = 0;
	}

	/// <summary>
	/// The lists are stored by reference rather than copied, so changes made through the caller's
	/// lists show up here.
	/// </summary>
	public GS2GC_206_001_RetTaskInit(int _errCode, long _activity_score, System.Collections.Generic.List<Hotfix.HotfixCommon.Task_Info> _taskList, System.Collections.Generic.List<long> _takenStepList, int _finalStepCount)
	{
		errCode = _errCode;
		activity_score = _activity_score;
		taskList = _taskList;
		takenStepList = _takenStepList;
		finalStepCount = _finalStepCount;
	}

	public byte getMainOrder()
	{
		return 206;
	}

	public byte getSubOrder()
	{
		return 1;
	}

	public int getErrCode()
	{
		return errCode;
	}

	public void setErrCode(int _errCode)
	{
		errCode = _errCode;
	}

	public long getActivity_score()
	{
		return activity_score;
	}

	public void setActivity_score(long _activity_score)
	{
		activity_score = _activity_score;
	}

	public System.Collections.Generic.List<Hotfix.HotfixCommon.Task_Info> getTaskList()
	{
		return taskList;
	}

	public void addTaskList(Hotfix.HotfixCommon.Task_Info _taskList)
	{
		taskList.Add(_taskList);
	}

	public System.Collections.Generic.List<long> getTakenStepList()
	{
		return takenStepList;
	}

	public void addTakenStepList(long _takenStepList)
	{
		takenStepList.Add(_takenStepList);
	}

	public int getFinalStepCount()
	{
		return finalStepCount;
	}

	public void setFinalStepCount(int _finalStepCount)
	{
		finalStepCount = _finalStepCount;
	}

	public int GetBufSize()
	{
		// The fixed fields errCode (4), activity_score (8) and finalStepCount (4) give 16 bytes.
		// Each list adds a 2-byte count, then 24 bytes per task entry and 8 per step. For 2 tasks
		// and 3 steps: 16 + 50 + 26 = 92.
		return 16 + (2 + taskList.Count * 24) + (2 + takenStepList.Count * 8);
	}

	public int GetFullPackBufSize()
	{
		// This is two bytes more than GetBufSize, for the main and sub order bytes, so the same
		// example gives 94.
		return 18 + (2 + taskList.Count * 24) + (2 + takenStepList.Count * 8);
	}

	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
	{
		// A positive _finalPos marks where an enclosing length-prefixed record ends. Once the
		// position reaches it, the remaining fields keep their current values. readPackage passes
		// -1, which turns every check off.
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		errCode = _buf.getInt();
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		activity_score = _buf.getLong();
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		{
			short taskListCount = _buf.getShort();
			for (int i = 0; i < taskListCount; i++)
			{
				Hotfix.HotfixCommon.Task_Info _singleStruct_taskList = new Hotfix.HotfixCommon.Task_Info();
				{
					// Each entry has a 4-byte length before its body, and the entry reads only up
					// to that end. The position is then set to that end, so the next entry starts
					// at its own prefix even if this entry read fewer bytes.
					int _curLen = _buf.getInt();
					int _basePos = _buf.getCurPos();
					_singleStruct_taskList.ReadUnzipBuf(_buf, _basePos+_curLen);
					_buf.setPosition(_basePos+_curLen);
				}
				taskList.Add(_singleStruct_taskList);
			}
		}
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		{
			// If the count read here is negative, the loop runs zero times and no steps are added.
			short takenStepListCount = _buf.getShort();
			for (int i = 0; i < takenStepListCount; i++)
			{
				long _singleStruct_takenStepList = 0;
				_singleStruct_takenStepList = _buf.getLong();
				takenStepList.Add(_singleStruct_takenStepList);
			}
		}
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		finalStepCount = _buf.getInt();
	}

	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
	{
		_buf.putInt(errCode);
		_buf.putLong(activity_score);
		// Counts go out as 16-bit shorts, so a list must hold at most 32767 entries to read back
		// as written.
		_buf.putShort((short)taskList.Count);
		for (int i = 0; i < taskList.Count; i++)
		{
			// The reader uses this prefix to jump to the next entry, so it must equal the number
			// of bytes that PutUnzipBuf then writes for the entry.
			_buf.putInt(taskList[i].GetBufSize());
			taskList[i].PutUnzipBuf(_buf);
		}
		_buf.putShort((short)takenStepList.Count);
		for (int i = 0; i < takenStepList.Count; i++)
		{
			_buf.putLong(takenStepList[i]);
		}
		_buf.putInt(finalStepCount);
	}

	public byte[] makeFullPackage()
	{
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buffer.put((byte)206);
		buffer.put((byte)1);
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
	{
		// A null buffer is ignored without writing anything. Otherwise the two order bytes and the
		// body go in at the buffer's current position.
		if (_recBuf == null) return;
		_recBuf.put((byte)206);
		_recBuf.put((byte)1);
		PutUnzipBuf(_recBuf);
	}

	public byte[] makePackage()
	{
		// This builds the body only, with no order header; that is the form readPackage parses.
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void readPackage(byte[] _buf)
	{
		ALBasicProtocolPack.ALProtocolBuf buffer = new ALBasicProtocolPack.ALProtocolBuf(_buf);
		// Parsing begins at errCode, so the given bytes must not start with the order header.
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
		result.Append("activity_score").Append(":").Append(activity_score.ToString()).Append(", ");
		// List ToString yields the type name, not the elements, so both lists appear here as type
		// names.
		result.Append("taskList").Append(":").Append(taskList.ToString()).Append(", ");
		result.Append("takenStepList").Append(":").Append(takenStepList.ToString()).Append(", ");
		result.Append("finalStepCount").Append(":").Append(finalStepCount.ToString()).Append(", ");
		result.Append("}");
		return result.ToString();
	}
}
}
