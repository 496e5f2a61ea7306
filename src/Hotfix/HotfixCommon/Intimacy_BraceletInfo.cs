/*
 * Carries three 64-bit values (id, makeTimeMs, gradeId) and serializes them to an ALProtocolBuf as
 * three consecutive longs, with no length prefixes or strings. PutUnzipBuf and ReadUnzipBuf share
 * that fixed order, so both must change together. makePackage emits the bare fields, and
 * makeFullPackage puts two zero bytes in front of them.
 */
using UnityEngine;
using System.Text;
using ALBasicProtocolPack;


namespace Hotfix.HotfixCommon
{
	public class Intimacy_BraceletInfo : _IALProtocolStructure
	{
		long id;
		long makeTimeMs;
		long gradeId;

		public Intimacy_BraceletInfo(){
			id = 0L;
			makeTimeMs = 0L;
			gradeId = 0L;
		}

		public Intimacy_BraceletInfo(long _id, long _makeTimeMs, long _gradeId){
			id = _id;
			makeTimeMs = _makeTimeMs;
			gradeId = _gradeId;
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

		public long getMakeTimeMs(){
			return makeTimeMs;
		}

		public void setMakeTimeMs(long _makeTimeMs){
			makeTimeMs = _makeTimeMs;
		}

		public long getGradeId(){
			return gradeId;
		}

		public void setGradeId(long _gradeId){
			gradeId = _gradeId;
		}

		/// <summary>
		/// Three longs at 8 bytes each give a fixed 24 bytes, which does not depend on the field
		/// values.
		/// </summary>
		public int GetBufSize(){
			int _retSize = 24;
			return _retSize;
		}

		/// <summary>
		/// The 24 field bytes plus the 2 zero header bytes of makeFullPackage.
		/// </summary>
		public int GetFullPackBufSize(){
			int _retSize = 26;
			return _retSize;
		}

		/// <summary>
		/// With a positive _finalPos, reading stops at the first field whose start is at or past
		/// that position. For a bound 16 bytes past the start, id and makeTimeMs are read and
		/// gradeId keeps its current value. A value of -1 reads all three.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos){
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			id = _buf.getLong();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			makeTimeMs = _buf.getLong();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			gradeId = _buf.getLong();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf){
			_buf.putLong(id);
			_buf.putLong(makeTimeMs);
			_buf.putLong(gradeId);
		}

		/// <summary>
		/// Allocates 26 bytes: two zero bytes, then the 24 field bytes.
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
			sb.Append("makeTimeMs").Append(":").Append(makeTimeMs.ToString()).Append(", ");
			sb.Append("gradeId").Append(":").Append(gradeId.ToString()).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
