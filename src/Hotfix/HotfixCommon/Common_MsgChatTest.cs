/*
 * Carries a long cid and a string name, and turns them into ALProtocolBuf bytes and back.
 * PutUnzipBuf writes cid and then name, and ReadUnzipBuf reads them in that same order. GetBufSize
 * sizes the allocated buffers, and the full package adds two leading zero bytes.
 */
using ALBasicProtocolPack;

namespace Hotfix.HotfixCommon {
	public class Common_MsgChatTest : _IALProtocolStructure {

		private long cid;

		private string name;

		public Common_MsgChatTest() {
			cid = 0;
			// Starting name as "" keeps ToString and GetBufSize working on a default-built object.
			name = "";
		}

		public Common_MsgChatTest(long _cid, string _name) {
			this.cid = _cid;
			this.name = _name;
		}

		public byte getMainOrder() {
			return 0;
		}

		public byte getSubOrder() {
			return 0;
		}

		public long getCid() {
			return this.cid;
		}

		public void setCid(long _cid) {
			this.cid = _cid;
		}

		public string getName() {
			return this.name;
		}

		public void setName(string _name) {
			this.name = _name;
		}

		public int GetBufSize() {
			return 
				+ 8 // cid 的长度
				+ ALBasicProtocolPack.ALProtocolCommon.GetStringBufSize(name) // name 的长度
			;
		}

		public int GetFullPackBufSize() {return 2 + GetBufSize();}

		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos) {
			// A positive _finalPos stops the read at that position, and any field not yet reached
			// keeps its value. readPackage passes -1, so both fields are read.
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
				return;
			}
			cid = _buf.getLong();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
				return;
			}
			name = _buf.getString();
		}

		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf) {
			_buf.putLong(cid);
			_buf.putString(name);
		}

		public byte[] makeFullPackage() {
			ALBasicProtocolPack.ALProtocolBuf recBuf = ALBasicProtocolPack.ALProtocolBuf.allocate( GetBufSize() + 2);
			recBuf.put((byte) 0);
			recBuf.put((byte) 0);
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf) {
			if (_recBuf == null) {return;}
			_recBuf.put((byte) 0);
			_recBuf.put((byte) 0);
			PutUnzipBuf(_recBuf);
		}

		public byte[] makePackage() {
			ALBasicProtocolPack.ALProtocolBuf recBuf = ALBasicProtocolPack.ALProtocolBuf.allocate( GetBufSize() );
			PutUnzipBuf(recBuf);
			return recBuf.getBuf();
		}

		public void readPackage(byte[] _buf) {
			ALBasicProtocolPack.ALProtocolBuf recBuf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
			ReadUnzipBuf(recBuf, -1);
		}

		public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf) {
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString(){
			System.Text.StringBuilder tmpSB = new System.Text.StringBuilder();
			tmpSB.Append("{");
			tmpSB.Append("cid").Append(":").Append(cid.ToString()).Append(", ");
			// Calls name.ToString(), so a null name set through the constructor or setName throws
			// here.
			tmpSB.Append("name").Append(":").Append(name.ToString()).Append(", ");
			tmpSB.Append("}");

			return tmpSB.ToString();
		}
	}
} // end namespace Hotfix.HotfixCommon
