/*
 * Wraps a list of Mount_Pole records and serializes it as a 16-bit count followed, for each pole,
 * by a 4-byte length and the pole's two ints. Reading uses each length to bound the pole's
 * ReadUnzipBuf and then sets the cursor to the record end. Each pole is appended to the current
 * list, which may be the one passed to the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using ALBasicProtocolPack;


namespace Hotfix.HotfixCommon
{
	public class Mount_PoleList : _IALProtocolStructure
	{
		List<Mount_Pole> poleList;

		public Mount_PoleList(){
			poleList = new List<Mount_Pole>();
		}

		public Mount_PoleList(List<Mount_Pole> _poleList){
			poleList = _poleList;
		}

		public byte getMainOrder(){
			return 0;
		}

		public byte getSubOrder(){
			return 0;
		}

		public List<Mount_Pole> getPoleList(){
			return poleList;
		}

		public void addPoleList(Mount_Pole _poleList){
			poleList.Add(_poleList);
		}

		/// <summary>
		/// Each pole costs 4 bytes of prefix plus 8 bytes of fields, so 12 per item. Three poles
		/// give 2 + 36 = 38 bytes. The 12 must change if Mount_Pole's layout does.
		/// </summary>
		public int GetBufSize(){
			int _retSize = 0;
			_retSize += 2 + poleList.Count * 12;
			return _retSize;
		}

		public int GetFullPackBufSize(){
			int _retSize = 2;
			_retSize += 2 + poleList.Count * 12;
			return _retSize;
		}

		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos){
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			// Only the read of the count is guarded by _finalPos. Every listed pole is then read.
			short _poleListSize = _buf.getShort();
			for(int i = 0; i < _poleListSize; ++i){
				Mount_Pole _poleList = new Mount_Pole();
				int _poleListBufSize = _buf.getInt();
				int _finalPos_poleList = _buf.getCurPos() + _poleListBufSize;
				_poleList.ReadUnzipBuf(_buf, _finalPos_poleList);
				// Moving to the stored end keeps the cursor aligned with the next record, even
				// when a record is longer or shorter than what Mount_Pole reads.
				_buf.setPosition(_finalPos_poleList);
				poleList.Add(_poleList);
			}
		}

		public void PutUnzipBuf(ALProtocolBuf _buf){
			// The count is written as a short, so the list length must stay within 32767 to be
			// read back as written.
			_buf.putShort((short)poleList.Count);
			for(int i = 0; i < poleList.Count; ++i){
				_buf.putInt(poleList[i].GetBufSize());
				poleList[i].PutUnzipBuf(_buf);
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
			sb.Append("poleList").Append(":").Append(poleList.ToString()).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
