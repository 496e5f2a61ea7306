/*
 * Holds one jewel entry: a long id and two flags. It serializes as an 8-byte long followed by one
 * byte per flag, 1 for true and 0 for false, and ReadUnzipBuf reads them back in the same order.
 * Intimacy_makeBraceletJewelList embeds these records behind a length prefix and takes that prefix
 * from GetBufSize.
 */
using UnityEngine;
using System.Text;
using ALBasicProtocolPack;


namespace Hotfix.HotfixCommon
{
	public class Intimacy_makeBraceletJewel : _IALProtocolStructure
	{
		long jewelId;
		bool isSpecial;
		bool isFree;

		public Intimacy_makeBraceletJewel(){
			jewelId = 0L;
			isSpecial = false;
			isFree = false;
		}

		public Intimacy_makeBraceletJewel(long _jewelId, bool _isSpecial, bool _isFree){
			jewelId = _jewelId;
			isSpecial = _isSpecial;
			isFree = _isFree;
		}

		public byte getMainOrder(){
			return 0;
		}

		public byte getSubOrder(){
			return 0;
		}

		public long getJewelId(){
			return jewelId;
		}

		public void setJewelId(long _jewelId){
			jewelId = _jewelId;
		}

		public bool getIsSpecial(){
			return isSpecial;
		}

		public void setIsSpecial(bool _isSpecial){
			isSpecial = _isSpecial;
		}

		public bool getIsFree(){
			return isFree;
		}

		public void setIsFree(bool _isFree){
			isFree = _isFree;
		}

		/// <summary>
		/// 8 bytes for jewelId plus 1 byte for each flag gives 10.
		/// </summary>
		public int GetBufSize(){
			int _retSize = 10;
			return _retSize;
		}

		public int GetFullPackBufSize(){
			int _retSize = 12;
			return _retSize;
		}

		/// <summary>
		/// Any non-zero flag byte reads as true. With a positive _finalPos 9 bytes past the start,
		/// jewelId and isSpecial are read, the cursor then sits at the bound, and isFree keeps its
		/// prior value.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos){
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			jewelId = _buf.getLong();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			isSpecial = _buf.get() != 0;
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			isFree = _buf.get() != 0;
		}

		public void PutUnzipBuf(ALProtocolBuf _buf){
			_buf.putLong(jewelId);
			_buf.put((byte)(isSpecial ? 1 : 0));
			_buf.put((byte)(isFree ? 1 : 0));
		}

		/// <summary>
		/// Two zero header bytes, then the 10 field bytes, 12 in all.
		/// </summary>
		public byte[] makeFullPackage(){
			ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
			_buf.put(0);
			_buf.put(0);
			PutUnzipBuf(_buf);
			return _buf.getBuf();
		}

		public void makeFullPackage(ALProtocolBuf _recBuf){
			if(_recBuf == null){
				return;
			}
			_recBuf.put(0);
			_recBuf.put(0);
			PutUnzipBuf(_recBuf);
		}

		public byte[] makePackage(){
			ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(_buf);
			return _buf.getBuf();
		}

		/// <summary>
		/// Wraps the raw bytes in a new ALProtocolBuf and reads with no bound.
		/// </summary>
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
			sb.Append("jewelId").Append(":").Append(jewelId.ToString()).Append(", ");
			sb.Append("isSpecial").Append(":").Append(isSpecial.ToString()).Append(", ");
			sb.Append("isFree").Append(":").Append(isFree.ToString()).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
