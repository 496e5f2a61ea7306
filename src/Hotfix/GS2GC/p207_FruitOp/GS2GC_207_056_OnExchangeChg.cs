/*
 * Carries the 207/56 notice, whose only field is a nested exchange-plate record. The record is
 * written as a 4-byte size prefix followed by its own bytes, and ReadUnzipBuf uses that prefix to
 * bound the nested read and then to jump past it. The make methods size buffers through the
 * record's GetBufSize, adding the order bytes 207 and 56 for full packages.
 */
using System.Text;
using Common;
using Hotfix;

namespace Hotfix.GS2GC.p207_FruitOp
{
public class GS2GC_207_056_OnExchangeChg : ALBasicProtocolPack._IALProtocolStructure
{
	private Hotfix.HotfixCommon.Fruit_ExchangePlate exchangePlate;

	public GS2GC_207_056_OnExchangeChg()
	{
		exchangePlate = new Hotfix.HotfixCommon.Fruit_ExchangePlate();
	}

	/// <summary>
	/// The record is kept by reference, so the caller's later changes to it carry into the bytes
	/// written.
	/// </summary>
	public GS2GC_207_056_OnExchangeChg(Hotfix.HotfixCommon.Fruit_ExchangePlate _exchangePlate)
	{
		exchangePlate = _exchangePlate;
	}

	public byte getMainOrder()
	{
		return 207;
	}

	public byte getSubOrder()
	{
		return 56;
	}

	public Hotfix.HotfixCommon.Fruit_ExchangePlate getExchangePlate()
	{
		return exchangePlate;
	}

	public void setExchangePlate(Hotfix.HotfixCommon.Fruit_ExchangePlate _exchangePlate)
	{
		exchangePlate = _exchangePlate;
	}

	public int GetBufSize()
	{
		// There are no fixed fields: 4 bytes of prefix plus the record's size. A 20-byte plate
		// gives 24.
		return 0 + (4 + exchangePlate.GetBufSize());
	}

	public int GetFullPackBufSize()
	{
		// The same example plus the two order bytes gives 26.
		return 2 + (4 + exchangePlate.GetBufSize());
	}

	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
	{
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		{
			// The nested reader gets _basePos + _curLen as its limit, and the position is then set
			// to that point, skipping any bytes the record did not read.
			int _curLen = _buf.getInt();
			int _basePos = _buf.getCurPos();
			exchangePlate.ReadUnzipBuf(_buf, _basePos+_curLen);
			_buf.setPosition(_basePos+_curLen);
		}
	}

	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
	{
		// The reader trusts this size to find the record's end, so it must match the bytes the
		// record writes next.
		_buf.putInt(exchangePlate.GetBufSize());
		exchangePlate.PutUnzipBuf(_buf);
	}

	public byte[] makeFullPackage()
	{
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buffer.put((byte)207);
		buffer.put((byte)56);
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
	{
		// A null buffer is skipped without writing.
		if (_recBuf == null) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)56);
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
		// The bytes must begin with the size prefix, that is, the body alone without the order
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
		result.Append("exchangePlate").Append(":").Append(exchangePlate.ToString()).Append(", ");
		result.Append("}");
		return result.ToString();
	}
}
}
