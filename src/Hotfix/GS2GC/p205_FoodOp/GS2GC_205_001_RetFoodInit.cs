/*
 * Holds the dinner event state the server sends for main order 205, sub order 1, and converts it
 * to and from the byte layout of ALProtocolBuf. PutUnzipBuf writes the eight fields in a fixed
 * order, and ReadUnzipBuf reads them back in that same order, so those two methods and GetBufSize
 * must change together. The make methods size a buffer with GetBufSize and fill it, with or
 * without the two order bytes in front. The read methods decode a body into this instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p205_FoodOp
{
	public class GS2GC_205_001_RetFoodInit : _IALProtocolStructure
	{
		private long time2StartDinner;
		private long time2EndDinner;
		private int myTicketNum;
		private List<int> blessedFoodList;
		private bool hasTakenReward;
		private List<int> myChoosedFoods;
		private bool hasFreeTicket;
		private int blessedPlayerNum;

		public GS2GC_205_001_RetFoodInit()
		{
			time2StartDinner = 0;
			time2EndDinner = 0;
			myTicketNum = 0;
			blessedFoodList = new List<int>();
			hasTakenReward = false;
			myChoosedFoods = new List<int>();
			hasFreeTicket = false;
			blessedPlayerNum = 0;
		}

		/// <summary>
		/// Both lists are stored by reference, not copied. Later changes made through the caller's
		/// lists therefore also show in this message and in what it encodes.
		/// </summary>
		public GS2GC_205_001_RetFoodInit(long _time2StartDinner, long _time2EndDinner, int _myTicketNum, List<int> _blessedFoodList, bool _hasTakenReward, List<int> _myChoosedFoods, bool _hasFreeTicket, int _blessedPlayerNum)
		{
			time2StartDinner = _time2StartDinner;
			time2EndDinner = _time2EndDinner;
			myTicketNum = _myTicketNum;
			blessedFoodList = _blessedFoodList;
			hasTakenReward = _hasTakenReward;
			myChoosedFoods = _myChoosedFoods;
			hasFreeTicket = _hasFreeTicket;
			blessedPlayerNum = _blessedPlayerNum;
		}

		public byte getMainOrder()
		{
			return 205;
		}

		public byte getSubOrder()
		{
			return 1;
		}

		public long getTime2StartDinner()
		{
			return time2StartDinner;
		}

		public void setTime2StartDinner(long _time2StartDinner)
		{
			time2StartDinner = _time2StartDinner;
		}

		public long getTime2EndDinner()
		{
			return time2EndDinner;
		}

		public void setTime2EndDinner(long _time2EndDinner)
		{
			time2EndDinner = _time2EndDinner;
		}

		public int getMyTicketNum()
		{
			return myTicketNum;
		}

		public void setMyTicketNum(int _myTicketNum)
		{
			myTicketNum = _myTicketNum;
		}

		public List<int> getBlessedFoodList()
		{
			return blessedFoodList;
		}

		public void addBlessedFoodList(int _blessedFoodList)
		{
			blessedFoodList.Add(_blessedFoodList);
		}

		public bool getHasTakenReward()
		{
			return hasTakenReward;
		}

		public void setHasTakenReward(bool _hasTakenReward)
		{
			hasTakenReward = _hasTakenReward;
		}

		public List<int> getMyChoosedFoods()
		{
			return myChoosedFoods;
		}

		public void addMyChoosedFoods(int _myChoosedFoods)
		{
			myChoosedFoods.Add(_myChoosedFoods);
		}

		public bool getHasFreeTicket()
		{
			return hasFreeTicket;
		}

		public void setHasFreeTicket(bool _hasFreeTicket)
		{
			hasFreeTicket = _hasFreeTicket;
		}

		public int getBlessedPlayerNum()
		{
			return blessedPlayerNum;
		}

		public void setBlessedPlayerNum(int _blessedPlayerNum)
		{
			blessedPlayerNum = _blessedPlayerNum;
		}
		
		/// <summary>
		/// This is the body size without the two order bytes. The 26 covers the fixed fields: two
		/// 8-byte longs, two 4-byte ints and two 1-byte bools. Each list adds a 2-byte count plus 4
		/// bytes per id. With two blessed foods and one chosen food the result is 26 + 10 + 6 = 42.
		/// </summary>
		public int GetBufSize()
		{
			int retSize = 0;
			retSize += 26;
			retSize += (2 + blessedFoodList.Count * 4);
			retSize += (2 + myChoosedFoods.Count * 4);

			return retSize;
		}

		/// <summary>
		/// This is the same sum plus 2 for the main and sub order bytes, so the example above gives
		/// 44.
		/// </summary>
		public int GetFullPackBufSize()
		{
			int retSize = 0;
			retSize += 28;
			retSize += (2 + blessedFoodList.Count * 4);
			retSize += (2 + myChoosedFoods.Count * 4);

			return retSize;
		}

		/// <summary>
		/// Fields are decoded in the exact order PutUnzipBuf writes them. When _finalPos is
		/// positive, reading stops as soon as the position reaches it, and the remaining fields
		/// keep their current values, so a shorter body fills only its leading fields. A value of
		/// zero or less turns the check off. No check runs inside a list loop.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			time2StartDinner = _buf.getLong();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			time2EndDinner = _buf.getLong();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			myTicketNum = _buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			// The count is a signed 16-bit value, so a zero or negative count reads no entries.
			// Decoded ids are appended to whatever blessedFoodList already holds.
			short blessedFoodListCount = _buf.getShort();
			for(int i=0; i < (int)blessedFoodListCount; i++)
			{
				int blessedFoodList = 0;
				blessedFoodList = _buf.getInt();
				this.blessedFoodList.Add(blessedFoodList);
			}
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			// Any nonzero byte reads as true, which matches the 1 or 0 that PutUnzipBuf writes.
			hasTakenReward = _buf.get() != 0;
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			// Chosen food ids are appended in the same way as the blessed list. They come after
			// the hasTakenReward byte, not right after the first list.
			short myChoosedFoodsCount = _buf.getShort();
			for(int i=0; i < (int)myChoosedFoodsCount; i++)
			{
				int myChoosedFoods = 0;
				myChoosedFoods = _buf.getInt();
				this.myChoosedFoods.Add(myChoosedFoods);
			}
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			hasFreeTicket = _buf.get() != 0;
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			blessedPlayerNum = _buf.getInt();
		}

		/// <summary>
		/// Only the body is written. Each list is preceded by its count written as a 16-bit value,
		/// and each bool takes one byte.
		/// </summary>
		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putLong(time2StartDinner);
			_buf.putLong(time2EndDinner);
			_buf.putInt(myTicketNum);
			_buf.putShort((short)blessedFoodList.Count);
			for(int i=0; i < blessedFoodList.Count; i++)
			{
				_buf.putInt(blessedFoodList[i]);
			}
			_buf.put((hasTakenReward == true) ? (byte)1 : (byte)0);
			_buf.putShort((short)myChoosedFoods.Count);
			for(int i=0; i < myChoosedFoods.Count; i++)
			{
				_buf.putInt(myChoosedFoods[i]);
			}
			_buf.put((hasFreeTicket == true) ? (byte)1 : (byte)0);
			_buf.putInt(blessedPlayerNum);
		}

		public byte[] makeFullPackage()
		{
			// The two extra bytes hold the main and sub order ahead of the body.
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			protocolBuf.put(205);
			protocolBuf.put(1);
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

        /// <summary>
        /// The order bytes and the body are written into a buffer owned by the caller. Nothing is
        /// written when it is null. The caller must leave room for GetFullPackBufSize bytes.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }

            _recBuf.put(205);
            _recBuf.put(1);

            PutUnzipBuf(_recBuf);
        }
		
		public byte[] makePackage()
		{
			// This builds the body only, for callers that handle the order bytes separately.
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

		/// <summary>
		/// No order bytes are read, so the data must start at the first field. Passing -1 disables
		/// the end-position checks, so every field is read.
		/// </summary>
		public void readPackage(byte[] _buf)
		{
			ALProtocolBuf protocolBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(protocolBuf, -1);
		}

		public void readPackage(ALProtocolBuf _buf)
		{
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{");
			sb.Append("time2StartDinner").Append(":").Append(time2StartDinner.ToString()).Append(", ");
			sb.Append("time2EndDinner").Append(":").Append(time2EndDinner.ToString()).Append(", ");
			sb.Append("myTicketNum").Append(":").Append(myTicketNum.ToString()).Append(", ");
			sb.Append("blessedFoodList").Append(":").Append(blessedFoodList.ToString()).Append(", ");
			sb.Append("hasTakenReward").Append(":").Append(hasTakenReward.ToString()).Append(", ");
			sb.Append("myChoosedFoods").Append(":").Append(myChoosedFoods.ToString()).Append(", ");
			sb.Append("hasFreeTicket").Append(":").Append(hasFreeTicket.ToString()).Append(", ");
			sb.Append("blessedPlayerNum").Append(":").Append(blessedPlayerNum.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
