/*
 * Carries three 32-bit values, score, bonusScore and level, and serializes them as three
 * consecutive ints. PutUnzipBuf and ReadUnzipBuf must keep the same order. GetBufSize sets the
 * allocation size in makePackage, and makeFullPackage adds two zero bytes ahead of the fields.
 */
using UnityEngine;
using System.Text;
using ALBasicProtocolPack;


namespace Hotfix.HotfixCommon
{
	public class Mount_FinishData : _IALProtocolStructure
	{
		int score;
		int bonusScore;
		int level;

		public Mount_FinishData(){
			score = 0;
			bonusScore = 0;
			level = 0;
		}

		public Mount_FinishData(int _score, int _bonusScore, int _level){
			score = _score;
			bonusScore = _bonusScore;
			level = _level;
		}

		public byte getMainOrder(){
			return 0;
		}

		public byte getSubOrder(){
			return 0;
		}

		public int getScore(){
			return score;
		}

		public void setScore(int _score){
			score = _score;
		}

		public int getBonusScore(){
			return bonusScore;
		}

		public void setBonusScore(int _bonusScore){
			bonusScore = _bonusScore;
		}

		public int getLevel(){
			return level;
		}

		public void setLevel(int _level){
			level = _level;
		}

		/// <summary>
		/// Three 4-byte ints give a fixed 12 bytes.
		/// </summary>
		public int GetBufSize(){
			int _retSize = 12;
			return _retSize;
		}

		public int GetFullPackBufSize(){
			int _retSize = 14;
			return _retSize;
		}

		/// <summary>
		/// Each field is read only while the cursor is short of a positive _finalPos. With a bound
		/// 8 bytes past the start, score and bonusScore are read and level keeps its current value.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos){
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			score = _buf.getInt();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			bonusScore = _buf.getInt();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			level = _buf.getInt();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf){
			_buf.putInt(score);
			_buf.putInt(bonusScore);
			_buf.putInt(level);
		}

		/// <summary>
		/// Allocates 14 bytes: two zero header bytes, then the 12 field bytes.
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
		/// Wraps the raw bytes in a new ALProtocolBuf and reads all three ints with no bound.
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
			sb.Append("score").Append(":").Append(score.ToString()).Append(", ");
			sb.Append("bonusScore").Append(":").Append(bonusScore.ToString()).Append(", ");
			sb.Append("level").Append(":").Append(level.ToString()).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
