/*
 * Carries a list of food ids pushed to the client, encoded as an Int16 count followed by one
 * 4-byte int per id. GetBufSize computes that size for allocation, PutUnzipBuf and ReadUnzipBuf
 * write and read the same layout, and makeFullPackage puts the 205/51 order bytes in front.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p205_FoodOp
{
    /// <summary>
    /// 推送我的宫廷宴膳食
    /// </summary>
    public class GS2GC_205_051_OnMyFoodUpdated : _IALProtocolStructure
    {
        private List<Int32> foodIdList;

        public GS2GC_205_051_OnMyFoodUpdated()
        {
            this.foodIdList = new List<Int32>();
        }

        /// <summary>
        /// Stores the given list by reference. A null list here makes GetBufSize and PutUnzipBuf
        /// throw on Count.
        /// </summary>
        public GS2GC_205_051_OnMyFoodUpdated(List<Int32> _foodIdList)
        {
            this.foodIdList = _foodIdList;
        }

        public byte getMainOrder()
        {
            return (byte)205;
        }

        public byte getSubOrder()
        {
            return (byte)51;
        }

        public List<Int32> getFoodIdList()
        {
            return this.foodIdList;
        }

        public void addFoodIdList(Int32 _foodIdList)
        {
            foodIdList.Add(_foodIdList);
        }

        /// <summary>
        /// A 2-byte count plus 4 bytes per id: three ids give 14, or 16 with the order bytes.
        /// </summary>
        public int GetBufSize()
        {
            int retSize = 0;
            retSize += 2;
            for (int i = 0; i < this.foodIdList.Count; i++)
            {
                retSize += 4;
            }
            return retSize;
        }

        public int GetFullPackBufSize()
        {
            int retSize = 0;
            retSize += 2;
            retSize += GetBufSize();
            return retSize;
        }

        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            //解出基本数据
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            // Ids are appended to the existing list, so reading into a reused instance keeps the
            // earlier ids.
            Int16 foodIdListLen = _buf.getShort();
            for (int i = 0; i < foodIdListLen; i++)
            {
                Int32 _foodIdList = 0;
                _foodIdList = _buf.getInt();
                foodIdList.Add(_foodIdList);
            }
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // A count above 32767 wraps in the Int16 cast, and the reader then reads no ids.
            _buf.putShort((Int16)foodIdList.Count);
            for (int i = 0; i < foodIdList.Count; i++)
            {
                _buf.putInt(foodIdList[i]);
            }
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)205);
            _buf.put((byte)51);
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put((byte)205);
            _recBuf.put((byte)51);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Expects the body alone, starting at the count, with bound checks off.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf alpBuf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(alpBuf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append("{");
            str.Append("foodIdList").Append(":").Append(this.foodIdList.ToString()).Append(", ");
            str.Append("}");
            return str.ToString();
        }
    }
}
