/*
 * Holds one shop entry of five values and converts it to and from an ALProtocolBuf byte layout.
 * PutUnzipBuf writes the fields in a fixed order (id, fruidId, num, venderCid, venderName), and
 * ReadUnzipBuf reads them back in that same order, so the two must change together. GetBufSize
 * sets the size of the buffers that makePackage and makeFullPackage allocate. The full form writes
 * two leading zero bytes before the fields.
 */
using UnityEngine;
using System.Text;
using ALBasicProtocolPack;


namespace Hotfix.HotfixCommon
{
	public class Fruit_shopItem : _IALProtocolStructure
	{
		long id;
		int fruidId;
		int num;
		long venderCid;
		string venderName;

		public Fruit_shopItem(){
			id = 0L;
			fruidId = 0;
			num = 0;
			venderCid = 0L;
			venderName = "";
		}

		public Fruit_shopItem(long _id, int _fruidId, int _num, long _venderCid, string _venderName){
			id = _id;
			fruidId = _fruidId;
			num = _num;
			venderCid = _venderCid;
			venderName = _venderName;
		}

		public byte getMainOrder(){
			return 0;
		}

		public byte getSubOrder(){
			return 0;
		}

		public long getId(){
			return id;
		}

		public void setId(long _id){
			id = _id;
		}

		public int getFruidId(){
			return fruidId;
		}

		public void setFruidId(int _fruidId){
			fruidId = _fruidId;
		}

		public int getNum(){
			return num;
		}

		public void setNum(int _num){
			num = _num;
		}

		public long getVenderCid(){
			return venderCid;
		}

		public void setVenderCid(long _venderCid){
			venderCid = _venderCid;
		}

		public string getVenderName(){
			return venderName;
		}

		public void setVenderName(string _venderName){
			venderName = _venderName;
		}

		/// <summary>
		/// The fixed part is 8 (id) + 4 (fruidId) + 4 (num) + 8 (venderCid) = 24 bytes, and
		/// ALProtocolCommon supplies the string's encoded size, so adding or resizing a field means
		/// updating this constant.
		/// </summary>
		public int GetBufSize(){
			int _retSize = 24;
			_retSize += ALProtocolCommon.GetStringBufSize(venderName);
			return _retSize;
		}

		/// <summary>
		/// Same as GetBufSize plus the two zero header bytes that makeFullPackage writes.
		/// </summary>
		public int GetFullPackBufSize(){
			int _retSize = 26;
			_retSize += ALProtocolCommon.GetStringBufSize(venderName);
			return _retSize;
		}

		/// <summary>
		/// A positive _finalPos bounds the read: before each field the cursor is checked, and
		/// reading stops once it has reached _finalPos, leaving the remaining fields unchanged.
		/// readPackage passes -1 to read every field.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos){
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			id = _buf.getLong();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			fruidId = _buf.getInt();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			num = _buf.getInt();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			venderCid = _buf.getLong();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			venderName = _buf.getString();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf){
			_buf.putLong(id);
			_buf.putInt(fruidId);
			_buf.putInt(num);
			_buf.putLong(venderCid);
			_buf.putString(venderName);
		}

		/// <summary>
		/// The two leading bytes are literal zeros, the same values getMainOrder and getSubOrder
		/// return, and the buffer is allocated at GetBufSize() + 2 to hold them.
		/// </summary>
		public byte[] makeFullPackage(){
			ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
			_buf.put(0);
			_buf.put(0);
			PutUnzipBuf(_buf);
			return _buf.getBuf();
		}

		/// <summary>
		/// Writes into a buffer the caller supplies instead of allocating one. A null buffer is
		/// ignored and nothing is written.
		/// </summary>
		public void makeFullPackage(ALProtocolBuf _recBuf){
			if(_recBuf == null){
				return;
			}
			_recBuf.put(0);
			_recBuf.put(0);
			PutUnzipBuf(_recBuf);
		}

		/// <summary>
		/// Writes only the fields, without the two zero header bytes, so the result is sized by
		/// GetBufSize alone.
		/// </summary>
		public byte[] makePackage(){
			ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(_buf);
			return _buf.getBuf();
		}

		public void readPackage(byte[] _buf){
			ALProtocolBuf recBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(recBuf, -1);
		}

		public void readPackage(ALProtocolBuf _buf){
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString(){
			StringBuilder sb = new StringBuilder();
			sb.Append("{");
			sb.Append("id").Append(":").Append(id.ToString()).Append(", ");
			sb.Append("fruidId").Append(":").Append(fruidId.ToString()).Append(", ");
			sb.Append("num").Append(":").Append(num.ToString()).Append(", ");
			sb.Append("venderCid").Append(":").Append(venderCid.ToString()).Append(", ");
			sb.Append("venderName").Append(":").Append(venderName.ToString()).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
