/*
 * Holds one id and score pair as two 32-bit ints and serializes them in that order to an
 * ALProtocolBuf. Mount_PoleList embeds each pole behind a length prefix taken from GetBufSize.
 */
using UnityEngine;
using System.Text;
using ALBasicProtocolPack;


namespace Hotfix.HotfixCommon
{
	public class Mount_Pole : _IALProtocolStructure
	{
		int id;
		int score;

		public Mount_Pole(){
			id = 0;
			score = 0;
		}

		public Mount_Pole(int _id, int _score){
			id = _id;
			score = _score;
		}

		public byte getMainOrder(){
			return 0;
		}

		public byte getSubOrder(){
			return 0;
		}

		public int getId(){
			return id;
		}

		public void setId(int _id){
			id = _id;
		}

		public int getScore(){
			return score;
		}

		public void setScore(int _score){
			score = _score;
		}

		/// <summary>
		/// Two 4-byte ints give 8, the value Mount_PoleList writes as each pole's length prefix.
		/// </summary>
		public int GetBufSize(){
			int _retSize = 8;
			return _retSize;
		}

		public int GetFullPackBufSize(){
			int _retSize = 10;
			return _retSize;
		}

		/// <summary>
		/// With a positive _finalPos 4 bytes past the start, only id is read and score keeps its
		/// current value. A value of -1 reads both.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos){
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			id = _buf.getInt();
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			score = _buf.getInt();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf){
			_buf.putInt(id);
			_buf.putInt(score);
		}

		/// <summary>
		/// Allocates 10 bytes: the two zero header bytes, then the 8 field bytes.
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
			sb.Append("score").Append(":").Append(score.ToString()).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
