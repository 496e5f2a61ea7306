/*
 * Carries a gradeId, a score and a list of long ids, serialized as two longs, then a 16-bit count,
 * then each id as a long. The ids have no per-item length prefix, unlike the list types whose
 * items are structures. Reading appends into the existing jewelIdList. The constructor that takes
 * a list keeps that same list object, so later addJewelIdList calls and reads change the caller's
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using ALBasicProtocolPack;


namespace Hotfix.HotfixCommon
{
	public class Intimacy_makeBraceletInfo : _IALProtocolStructure
	{
		long gradeId;
		long score;
		List<long> jewelIdList;

		public Intimacy_makeBraceletInfo(){
			gradeId = 0L;
			score = 0L;
			jewelIdList = new List<long>();
		}

		public Intimacy_makeBraceletInfo(long _gradeId, long _score, List<long> _jewelIdList){
			gradeId = _gradeId;
			score = _score;
			jewelIdList = _jewelIdList;
		}

		public byte getMainOrder(){
			return 0;
		}

		public byte getSubOrder(){
			return 0;
		}

		public long getGradeId(){
			return gradeId;
		}

		public void setGradeId(long _gradeId){
			gradeId = _gradeId;
		}

		public long getScore(){
			return score;
		}

		public void setScore(long _score){
			score = _score;
		}

		public List<long> getJewelIdList(){
			return jewelIdList;
		}

		public void addJewelIdList(long _jewelIdList){
			jewelIdList.Add(_jewelIdList);
		}

		/// <summary>
		/// 16 bytes for the two longs, 2 for the count and 8 per id. For example, three ids give 16
		/// + 2 + 24 = 42 bytes, and GetFullPackBufSize gives 44.
		/// </summary>
		public int GetBufSize(){
			int _retSize = 16;
			_retSize += 2 + jewelIdList.Count * 8;
			return _retSize;
		}

		public int GetFullPackBufSize(){
			int _retSize = 18;
			_retSize += 2 + jewelIdList.Count * 8;
			return _retSize;
		}

		/// <summary>
		/// _finalPos is checked only before the count. Once the count is read, every listed id is
		/// consumed regardless of the bound. A count that reads as zero or negative makes the loop
		/// add nothing.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos){
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			gradeId = _buf.getLong();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			score = _buf.getLong();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			short _jewelIdListSize = _buf.getShort();
			for(int i = 0; i < _jewelIdListSize; ++i){
				long _jewelIdList = 0L;
				_jewelIdList = _buf.getLong();
				jewelIdList.Add(_jewelIdList);
			}
		}

		public void PutUnzipBuf(ALProtocolBuf _buf){
			_buf.putLong(gradeId);
			_buf.putLong(score);
			// The count is written as a short, so the list length must fit in 16 bits for the
			// reader to see the same count that is written here.
			_buf.putShort((short)jewelIdList.Count);
			for(int i = 0; i < jewelIdList.Count; ++i){
				_buf.putLong(jewelIdList[i]);
			}
		}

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
			sb.Append("gradeId").Append(":").Append(gradeId.ToString()).Append(", ");
			sb.Append("score").Append(":").Append(score.ToString()).Append(", ");
			sb.Append("jewelIdList").Append(":").Append(jewelIdList.ToString()).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
