/*
 * Carries the 207/53 notice, whose only content is a list of int fruit values. PutUnzipBuf writes
 * a 16-bit count followed by each value, and ReadUnzipBuf reads the count and then that many ints.
 * The make methods allocate from GetBufSize, and the full forms add the order bytes 207 and 53.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common;
using Hotfix;

namespace Hotfix.GS2GC.p207_FruitOp
{
public class GS2GC_207_053_OnUpdateReaminFruit : ALBasicProtocolPack._IALProtocolStructure
{
	/// <summary>
	/// Reading appends to this list, so an object that is reused keeps its earlier values.
	/// </summary>
	private System.Collections.Generic.List<int> fruitList;

	public GS2GC_207_053_OnUpdateReaminFruit()
	{
		fruitList = new System.Collections.Generic.List<int>();
	}

	/// <summary>
	/// The caller's list is kept by reference, not copied.
	/// </summary>
	public GS2GC_207_053_OnUpdateReaminFruit(System.Collections.Generic.List<int> _fruitList)
	{
		fruitList = _fruitList;
	}

	public byte getMainOrder()
	{
		return 207;
	}

	public byte getSubOrder()
	{
		return 53;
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
		// There are no fixed fields: 2 bytes for the count plus 4 per value. With 5 fruits this
		// gives 2 + 20 = 22, and an empty list gives 2.
		return 0 + (2 + fruitList.Count * 4);
	}

	public int GetFullPackBufSize()
	{
		// This adds the two order bytes, so 5 fruits give 24.
		return 2 + (2 + fruitList.Count * 4);
	}

	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
	{
		// If a positive _finalPos is already reached, the list is left untouched. readPackage
		// passes -1.
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		{
			short fruitListCount = _buf.getShort();
			// A negative count reads no values.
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
		// This narrowing cast limits the list to 32767 values for a faithful round trip.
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
		buffer.put((byte)53);
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
	{
		// A null buffer returns without writing. Otherwise the output is appended at the current
		// position.
		if (_recBuf == null) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)53);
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
		// The input is expected to be the body alone, beginning with the count.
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
		// List ToString prints the type name, not the values.
		result.Append("fruitList").Append(":").Append(fruitList.ToString()).Append(", ");
		result.Append("}");
		return result.ToString();
	}
}
}
