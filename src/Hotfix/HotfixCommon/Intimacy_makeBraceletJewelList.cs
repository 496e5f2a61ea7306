/*
 * Wraps a list of Intimacy_makeBraceletJewel records. It serializes the list as a 16-bit count
 * followed, for each jewel, by a 4-byte length and the jewel's own fields. On read, that length
 * bounds each jewel's ReadUnzipBuf and the cursor is then set to the end of the record, so the
 * item layout and the length prefix must agree. Items are appended to the existing list, which may
 * be the one passed to the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using ALBasicProtocolPack;


namespace Hotfix.HotfixCommon
{
	public class Intimacy_makeBraceletJewelList : _IALProtocolStructure
	{
		List<Intimacy_makeBraceletJewel> jewelList;

		public Intimacy_makeBraceletJewelList(){
			jewelList = new List<Intimacy_makeBraceletJewel>();
		}

		public Intimacy_makeBraceletJewelList(List<Intimacy_makeBraceletJewel> _jewelList){
			jewelList = _jewelList;
		}

		public byte getMainOrder(){
			return 0;
		}

		public byte getSubOrder(){
			return 0;
		}

		public List<Intimacy_makeBraceletJewel> getJewelList(){
			return jewelList;
		}

		public void addJewelList(Intimacy_makeBraceletJewel _jewelList){
			jewelList.Add(_jewelList);
		}

		/// <summary>
		/// Each item costs 4 bytes of length prefix plus 10 jewel bytes, hence 14, a constant that
		/// must track Intimacy_makeBraceletJewel.GetBufSize. Two jewels give 2 + 28 = 30 bytes.
		/// </summary>
		public int GetBufSize(){
			int _retSize = 0;
			_retSize += 2 + jewelList.Count * 14;
			return _retSize;
		}

		public int GetFullPackBufSize(){
			int _retSize = 2;
			_retSize += 2 + jewelList.Count * 14;
			return _retSize;
		}

		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos){
			if( _finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			short _jewelListSize = _buf.getShort();
			for(int i = 0; i < _jewelListSize; ++i){
				Intimacy_makeBraceletJewel _jewelList = new Intimacy_makeBraceletJewel();
				int _jewelListBufSize = _buf.getInt();
				// The record end comes from the stored length. setPosition then moves there,
				// whether the jewel read fewer bytes (later fields keep their defaults) or the
				// record holds more bytes than this layout reads.
				int _finalPos_jewelList = _buf.getCurPos() + _jewelListBufSize;
				_jewelList.ReadUnzipBuf(_buf, _finalPos_jewelList);
				_buf.setPosition(_finalPos_jewelList);
				jewelList.Add(_jewelList);
			}
		}

		public void PutUnzipBuf(ALProtocolBuf _buf){
			_buf.putShort((short)jewelList.Count);
			for(int i = 0; i < jewelList.Count; ++i){
				// The prefix is the jewel's GetBufSize, 10, which is exactly the number of bytes
				// its PutUnzipBuf writes next.
				_buf.putInt(jewelList[i].GetBufSize());
				jewelList[i].PutUnzipBuf(_buf);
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
			sb.Append("jewelList").Append(":").Append(jewelList.ToString()).Append(", ");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
