/*
 * Carries three longs, jewelId, uniqueId and startAngle, and serializes them to an ALProtocolBuf
 * back to back in that order. ReadUnzipBuf mirrors PutUnzipBuf, and GetBufSize gives the fixed
 * byte count used to allocate. makeFullPackage differs from makePackage only by two leading zero
 * bytes.
 */
using UnityEngine;
using System.Text;
using ALBasicProtocolPack;


namespace Hotfix.HotfixCommon
{
	public class Intimacy_nextShowJewel : _IALProtocolStructure
	{
		long jewelId;
		long uniqueId;
		long startAngle;

		public Intimacy_nextShowJewel(){
			jewelId = 0L;
			uniqueId = 0L;
			startAngle = 0L;
		}

		public Intimacy_nextShowJewel(long _jewelId, long _uniqueId, long _startAngle){
			jewelId = _jewelId;
			uniqueId = _uniqueId;
			startAngle = _startAngle;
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

		public long getUniqueId(){
			return uniqueId;
		}

		public void setUniqueId(long _uniqueId){
			uniqueId = _uniqueId;
		}

		public long getStartAngle(){
			return startAngle;
		}

		public void setStartAngle(long _startAngle){
			startAngle = _startAngle;
		}

		/// <summary>
		/// Three 8-byte longs give 24, a value that does not depend on the field contents.
		/// </summary>
		public int GetBufSize(){
			int _retSize = 24;
			return _retSize;
		}

		public int GetFullPackBufSize(){
			int _retSize = 26;
			return _retSize;
		}

		/// <summary>
		/// A positive _finalPos stops the read once the cursor reaches it. For a bound 16 bytes
		/// past the start, jewelId and uniqueId are read and startAngle keeps its current value.
		/// Passing -1, as readPackage does, reads all three.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos){
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			jewelId = _buf.getLong();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			uniqueId = _buf.getLong();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			startAngle = _buf.getLong();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf){
			_buf.putLong(jewelId);
			_buf.putLong(uniqueId);
			_buf.putLong(startAngle);
		}

		/// <summary>
		/// Allocates 26 bytes and writes the two zero header bytes before the fields.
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
			sb.Append("uniqueId").Append(":").Append(uniqueId.ToString()).Append(", ");
			sb.Append("startAngle").Append(":").Append(startAngle.ToString()).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
