/*
 * Carries the 207/54 notice, a single int money value. It is written and read through an
 * ALProtocolBuf, and a full package puts the order bytes 207 and 54 ahead of the 4-byte body.
 */
using System.Text;
using Common;
using Hotfix;

namespace Hotfix.GS2GC.p207_FruitOp
{
public class GS2GC_207_054_OnFruitMoneyChged : ALBasicProtocolPack._IALProtocolStructure
{
	private int money;

	public GS2GC_207_054_OnFruitMoneyChged()
	{
		money = 0;
	}

	public GS2GC_207_054_OnFruitMoneyChged(int _money)
	{
		money = _money;
	}

	public byte getMainOrder()
	{
		return 207;
	}

	public byte getSubOrder()
	{
		return 54;
	}

	public int getMoney()
	{
		return money;
	}

	public void setMoney(int _money)
	{
		money = _money;
	}

	public int GetBufSize()
	{
		// The single int makes the body 4 bytes.
		return 4;
	}

	public int GetFullPackBufSize()
	{
		// Four body bytes plus two order bytes make 6.
		return 6;
	}

	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
	{
		// When a positive _finalPos has already been reached, money keeps its current value. With
		// readPackage's -1, it is always read.
		if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
		money = _buf.getInt();
	}

	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
	{
		_buf.putInt(money);
	}

	public byte[] makeFullPackage()
	{
		// This leaves room for the two order bytes ahead of the body.
		ALBasicProtocolPack.ALProtocolBuf buffer = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buffer.put((byte)207);
		buffer.put((byte)54);
		PutUnzipBuf(buffer);
		return buffer.getBuf();
	}

	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
	{
		// A null buffer is ignored. Otherwise the bytes go at its current position.
		if (_recBuf == null) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)54);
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
		// The bytes are parsed as the bare body, so they should come from makePackage.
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
		result.Append("money").Append(":").Append(money.ToString()).Append(", ");
		result.Append("}");
		return result.ToString();
	}
}
}
