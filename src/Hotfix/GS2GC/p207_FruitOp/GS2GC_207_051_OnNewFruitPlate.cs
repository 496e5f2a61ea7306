/*
 * Carries the 207/51 notice: a plate id followed by a list of int fruit values. PutUnzipBuf writes
 * plateId, a 16-bit count and then each value, and ReadUnzipBuf reads them back in the same order.
 * GetBufSize grows with the list so the make methods allocate exactly enough space. The
 * full-package forms prefix the bytes 207 and 51.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common;
using Hotfix;

namespace Hotfix.GS2GC.p207_FruitOp
{
public class GS2GC_207_051_OnNewFruitPlate : ALBasicProtocolPack._IALProtocolStructure
{
	private int plateId;
	/// <summary>
	/// ReadUnzipBuf appends to this list instead of replacing it, so reading twice into one object
	/// keeps the earlier values.
	/// </summary>
	private System.Collections.Generic.List<int> fruitList;

	public GS2GC_207_051_OnNewFruitPlate()
	{
		plateId = 0;
		fruitList = new System.Collections.Generic.List<int>();
	}

	/// <summary>
	/// The list is kept by reference, so later changes through the caller's list show up here.
	/// </summary>
	public GS2GC_207_051_OnNewFruitPlate(int _plateId, System.Collections.Generic.List<int> _fruitList)
	{
		plateId = _plateId;
		fruitList = _fruitList;
	}

	public byte getMainOrder()
	{
		return 207;
	}

	public byte getSubOrder()
	{
		return 51;
	}

	public int getPlateId()
	{
		return plateId;
	}

	public void setPlateId(int _plateId)
	{
		plateId = _plateId;
	}

	public System.Collections.Generic.List<int> getFruitList()
	{
		return fruitList;
	}

	public void addFruitList(int _fruitList)
	{
		fruitList.Add(_fruitList);
	}

	public int GetBufSize()
	{
		// plateId takes 4 bytes, the count 2 and each value 4. With 3 fruits this gives 4 + 2 + 12
		// = 18.
		return 4 + (2 + fruitList.Count * 4);
	}

	public int GetFullPackBufSize()
	{
		// This is GetBufSize plus two order bytes, so 3 fruits give 20.
		return 6 + (2 + fruitList.Count * 4);
	}

	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
	{
		// A positive _finalPos ends the read early once it is reached, leaving later fields as
		// they are. readPackage passes -1 to read everything.
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		plateId = _buf.getInt();
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		{
			short fruitListCount = _buf.getShort();
			// A negative count runs the loop zero times, so the list stays as it was.
			for (int i = 0; i < fruitListCount; i++)
			{
				int _singleStruct_fruitList = 0;
				_singleStruct_fruitList = _buf.getInt();
				fruitList.Add(_singleStruct_fruitList);
			}
		}
	}

	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
	{
		_buf.putInt(plateId);
		// The count is cast to a short, so the list must hold at most 32767 values to read back as
		// written.
		_buf.putShort((short)fruitList.Count);
		for (int i = 0; i < fruitList.Count; i++)
		{
			_buf.putInt(fruitList[i]);
		}
	}

	public byte[] makeFullPackage()
	{
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buffer.put((byte)207);
		buffer.put((byte)51);
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
	{
		// A null buffer returns without writing. Otherwise the output goes at the buffer's current
		// position.
		if (_recBuf == null) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)51);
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
		// The bytes must start with plateId, as makePackage produces them, not with the order
		// header.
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
		result.Append("plateId").Append(":").Append(plateId.ToString()).Append(", ");
		// List ToString shows the type name rather than the values.
		result.Append("fruitList").Append(":").Append(fruitList.ToString()).Append(", ");
		result.Append("}");
		return result.ToString();
	}
}
}
