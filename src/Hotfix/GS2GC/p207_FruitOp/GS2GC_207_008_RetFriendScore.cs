/*
 * Sends an empty message: the full package is just the 207/8 order bytes, and the body methods
 * read and write nothing.
 */
using System;
using System.Text;

namespace Hotfix.GS2GC.p207_FruitOp{
public class GS2GC_207_008_RetFriendScore : ALBasicProtocolPack._IALProtocolStructure {
	
	
	public GS2GC_207_008_RetFriendScore() {
	}
	public byte getMainOrder() {
		return 207;
	}
	public byte getSubOrder() {
		return 8;
	}
	/// <summary>
	/// With no fields the body is 0 bytes and the full package 2.
	/// </summary>
	public int GetBufSize() {
		return 0;
	}
	public int GetFullPackBufSize() {
		return 2;
	}
	/// <summary>
	/// Reads nothing, so the buffer position stays where it was.
	/// </summary>
	public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
	}
	public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
	}
	public byte[] makeFullPackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
		buf.put((byte)207);
		buf.put((byte)8);
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
		if(null == _recBuf) return;
		_recBuf.put((byte)207);
		_recBuf.put((byte)8);
		PutUnzipBuf(_recBuf);
	}
	/// <summary>
	/// Allocates a zero-length buffer and returns it with nothing written.
	/// </summary>
	public byte[] makePackage() {
		ALBasicProtocolPack.ALProtocolBuf buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
		PutUnzipBuf(buf);
		return buf.getBuf();
	}
	public void readPackage(byte[] _buf) {
		ALBasicProtocolPack.ALProtocolBuf buf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
		ReadUnzipBuf(buf, -1);
	}
	public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf) {
		ReadUnzipBuf(_buf, -1);
	}
	public override String ToString() {
		StringBuilder sb = new StringBuilder();
		sb.Append("{");
		sb.Append("}");
		return sb.ToString();
	}
}
}
