/*
 * Carries the enter-room reply for main order 205, sub order 3, including nested Food_Log,
 * Food_RewardItem and Common_ItemInfo objects, and moves it to and from ALProtocolBuf. Each nested
 * object is written as a 4-byte length, taken from its own GetBufSize, followed by its body. The
 * reader uses that length to bound the object and then move past it. Sizing, writing and reading
 * walk the fields in the same order, so a change to one must be mirrored in the others.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p205_FoodOp
{
	public class GS2GC_205_003_RetEnterRoom : _IALProtocolStructure
	{
		private int errCode;
		private int newGainTicket;
		private List<int> newGainFoodList;
		private List<Hotfix.HotfixCommon.Food_Log> logs;
		private List<Hotfix.HotfixCommon.Food_RewardItem> rewardList;
		private Common.Common_ItemInfo bestRewardItem;
		private bool existsFirstViewInfo;

		public GS2GC_205_003_RetEnterRoom()
		{
			errCode = 0;
			newGainTicket = 0;
			newGainFoodList = new List<int>();
			logs = new List<Hotfix.HotfixCommon.Food_Log>();
			rewardList = new List<Hotfix.HotfixCommon.Food_RewardItem>();
			bestRewardItem = new Common.Common_ItemInfo();
			existsFirstViewInfo = false;
		}

		/// <summary>
		/// The lists and the item object are stored by reference rather than copied.
		/// </summary>
		public GS2GC_205_003_RetEnterRoom(int _errCode, int _newGainTicket, List<int> _newGainFoodList, List<Hotfix.HotfixCommon.Food_Log> _logs, List<Hotfix.HotfixCommon.Food_RewardItem> _rewardList, Common.Common_ItemInfo _bestRewardItem, bool _existsFirstViewInfo)
		{
			errCode = _errCode;
			newGainTicket = _newGainTicket;
			newGainFoodList = _newGainFoodList;
			logs = _logs;
			rewardList = _rewardList;
			bestRewardItem = _bestRewardItem;
			existsFirstViewInfo = _existsFirstViewInfo;
		}

		public byte getMainOrder()
		{
			return 205;
		}

		public byte getSubOrder()
		{
			return 3;
		}

		public int getErrCode()
		{
			return errCode;
		}

		public void setErrCode(int _errCode)
		{
			errCode = _errCode;
		}

		public int getNewGainTicket()
		{
			return newGainTicket;
		}

		public void setNewGainTicket(int _newGainTicket)
		{
			newGainTicket = _newGainTicket;
		}

		public List<int> getNewGainFoodList()
		{
			return newGainFoodList;
		}

		public void addNewGainFoodList(int _newGainFoodList)
		{
			newGainFoodList.Add(_newGainFoodList);
		}

		public List<Hotfix.HotfixCommon.Food_Log> getLogs()
		{
			return logs;
		}

		public void addLogs(Hotfix.HotfixCommon.Food_Log _logs)
		{
			logs.Add(_logs);
		}

		public List<Hotfix.HotfixCommon.Food_RewardItem> getRewardList()
		{
			return rewardList;
		}

		public void addRewardList(Hotfix.HotfixCommon.Food_RewardItem _rewardList)
		{
			rewardList.Add(_rewardList);
		}

		public Common.Common_ItemInfo getBestRewardItem()
		{
			return bestRewardItem;
		}

		public void setBestRewardItem(Common.Common_ItemInfo _bestRewardItem)
		{
			bestRewardItem = _bestRewardItem;
		}

		public bool getExistsFirstViewInfo()
		{
			return existsFirstViewInfo;
		}

		public void setExistsFirstViewInfo(bool _existsFirstViewInfo)
		{
			existsFirstViewInfo = _existsFirstViewInfo;
		}
		
		/// <summary>
		/// The constant 33 covers the fixed-size part. bestRewardItem's size is not computed from
		/// the object here, unlike the list elements. The int list adds a 2-byte count plus 4 bytes
		/// per id. Each object list adds a 2-byte count plus, per element, a 4-byte length prefix
		/// and that element's GetBufSize. For example, three food ids, no logs and one 10-byte
		/// reward give 33 + 14 + 2 + 2 + 14 = 65.
		/// </summary>
		public int GetBufSize()
		{
			int retSize = 0;
			retSize += 33;
			retSize += (2 + newGainFoodList.Count * 4);
			retSize += 2;
			for(int i=0; i < logs.Count; i++)
			{
				retSize += 4 + logs[i].GetBufSize();
			}
			retSize += 2;
			for(int i=0; i < rewardList.Count; i++)
			{
				retSize += 4 + rewardList[i].GetBufSize();
			}

			return retSize;
		}

		/// <summary>
		/// This is the same total plus 2 for the order bytes, so the example above gives 67.
		/// </summary>
		public int GetFullPackBufSize()
		{
			int retSize = 0;
			retSize += 35;
			retSize += (2 + newGainFoodList.Count * 4);
			retSize += 2;
			for(int i=0; i < logs.Count; i++)
			{
				retSize += 4 + logs[i].GetBufSize();
			}
			retSize += 2;
			for(int i=0; i < rewardList.Count; i++)
			{
				retSize += 4 + rewardList[i].GetBufSize();
			}

			return retSize;
		}

		/// <summary>
		/// The top-level fields stop early once a positive _finalPos is reached, while readPackage
		/// passes -1 to read them all. Decoded entries are appended to the lists already held, not
		/// used to replace them.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			errCode = _buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			newGainTicket = _buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			// A zero or negative 16-bit count reads no ids.
			short newGainFoodListCount = _buf.getShort();
			for(int i=0; i < (int)newGainFoodListCount; i++)
			{
				int newGainFoodList = 0;
				newGainFoodList = _buf.getInt();
				this.newGainFoodList.Add(newGainFoodList);
			}
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			short logsCount = _buf.getShort();
			for(int i=0; i < (int)logsCount; i++)
			{
				Hotfix.HotfixCommon.Food_Log logs = new Hotfix.HotfixCommon.Food_Log();
				// The length prefix marks where this log ends. The log reads up to that point, and
				// setPosition then jumps exactly there. A log that reads fewer bytes than its
				// prefix states therefore does not shift the fields that follow.
				int logsLength = _buf.getInt();
				int finalPos = _buf.getCurPos() + logsLength;
				logs.ReadUnzipBuf(_buf, finalPos);
				_buf.setPosition(finalPos);
				this.logs.Add(logs);
			}
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			short rewardListCount = _buf.getShort();
			for(int i=0; i < (int)rewardListCount; i++)
			{
				Hotfix.HotfixCommon.Food_RewardItem rewardList = new Hotfix.HotfixCommon.Food_RewardItem();
				// Reward items are bounded and skipped by their length prefix, in the same way as
				// logs.
				int rewardListLength = _buf.getInt();
				int finalPos = _buf.getCurPos() + rewardListLength;
				rewardList.ReadUnzipBuf(_buf, finalPos);
				_buf.setPosition(finalPos);
				this.rewardList.Add(rewardList);
			}
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			// bestRewardItem is read into the instance the constructor created. It is bounded by
			// its own length prefix in the same way as the list elements.
			int bestRewardItemLength = _buf.getInt();
			int bestRewardItemFinalPos = _buf.getCurPos() + bestRewardItemLength;
			bestRewardItem.ReadUnzipBuf(_buf, bestRewardItemFinalPos);
			_buf.setPosition(bestRewardItemFinalPos);
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			// Any nonzero byte means true.
			existsFirstViewInfo = _buf.get() != 0;
		}

		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt(errCode);
			_buf.putInt(newGainTicket);
			_buf.putShort((short)newGainFoodList.Count);
			for(int i=0; i < newGainFoodList.Count; i++)
			{
				_buf.putInt(newGainFoodList[i]);
			}
			// Each element's GetBufSize is written first as its length. The reader's position math
			// depends on GetBufSize matching what PutUnzipBuf actually writes.
			_buf.putShort((short)logs.Count);
			for(int i=0; i < logs.Count; i++)
			{
				_buf.putInt(logs[i].GetBufSize());
				logs[i].PutUnzipBuf(_buf);
			}
			_buf.putShort((short)rewardList.Count);
			for(int i=0; i < rewardList.Count; i++)
			{
				_buf.putInt(rewardList[i].GetBufSize());
				rewardList[i].PutUnzipBuf(_buf);
			}
			// The item is length-prefixed like the list elements, so the reader can move past it
			// by that length.
			_buf.putInt(bestRewardItem.GetBufSize());
			bestRewardItem.PutUnzipBuf(_buf);
			_buf.put((existsFirstViewInfo == true) ? (byte)1 : (byte)0);
		}

		public byte[] makeFullPackage()
		{
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			protocolBuf.put(205);
			protocolBuf.put(3);
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

        /// <summary>
        /// Nothing is written when the buffer is null. Otherwise the buffer needs room for
        /// GetFullPackBufSize bytes.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }

            _recBuf.put(205);
            _recBuf.put(3);

            PutUnzipBuf(_recBuf);
        }
		
		public byte[] makePackage()
		{
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

		/// <summary>
		/// This expects the body without order bytes and reads every field, because -1 turns off
		/// the end checks.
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
			sb.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			sb.Append("newGainTicket").Append(":").Append(newGainTicket.ToString()).Append(", ");
			sb.Append("newGainFoodList").Append(":").Append(newGainFoodList.ToString()).Append(", ");
			sb.Append("logs").Append(":").Append(logs.ToString()).Append(", ");
			sb.Append("rewardList").Append(":").Append(rewardList.ToString()).Append(", ");
			sb.Append("bestRewardItem").Append(":").Append(bestRewardItem.ToString()).Append(", ");
			sb.Append("existsFirstViewInfo").Append(":").Append(existsFirstViewInfo.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
