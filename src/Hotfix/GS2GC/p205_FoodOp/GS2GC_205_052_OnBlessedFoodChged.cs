/*
 * Carries a list of food ids together with a player count, pushed to the client. The body is an
 * Int16 count, one 4-byte int per id, then a 4-byte int. GetBufSize, PutUnzipBuf and ReadUnzipBuf
 * all follow that order, and makeFullPackage puts the 205/52 order bytes in front.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p205_FoodOp
{
    /// <summary>
    /// 推送祈福膳食变动
    /// </summary>
    public class GS2GC_205_052_OnBlessedFoodChged : _IALProtocolStructure
    {
        private List<Int32> blessedFooodList;
        private Int32 blessedPlayerNum;

        public GS2GC_205_052_OnBlessedFoodChged()
        {
            this.blessedFooodList = new List<Int32>();
            this.blessedPlayerNum = (Int32)0;
        }

        /// <summary>
        /// Stores the list by reference. A null list makes GetBufSize and PutUnzipBuf throw.
        /// </summary>
        public GS2GC_205_052_OnBlessedFoodChged(List<Int32> _blessedFooodList, Int32 _blessedPlayerNum)
        {
            this.blessedFooodList = _blessedFooodList;
            this.blessedPlayerNum = _blessedPlayerNum;
        }

        public byte getMainOrder()
        {
            return (byte)205;
        }

        public byte getSubOrder()
        {
            return (byte)52;
        }

        public List<Int32> getBlessedFooodList()
        {
            return this.blessedFooodList;
        }

        public void addBlessedFooodList(Int32 _blessedFooodList)
        {
            blessedFooodList.Add(_blessedFooodList);
        }

        public Int32 getBlessedPlayerNum()
        {
            return this.blessedPlayerNum;
        }

        public void setBlessedPlayerNum(Int32 _blessedPlayerNum)
        {
            this.blessedPlayerNum = _blessedPlayerNum;
        }

        /// <summary>
        /// Count, ids, then the trailing int: two ids give 2+8+4 = 14, and GetFullPackBufSize makes
        /// that 16.
        /// </summary>
        public int GetBufSize()
        {
            int retSize = 0;
            retSize += 2;
            for (int i = 0; i < this.blessedFooodList.Count; i++)
            {
                retSize += 4;
            }
            retSize += 4;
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
            // Ids are appended to the existing list rather than replacing it.
            Int16 blessedFooodListLen = _buf.getShort();
            for (int i = 0; i < blessedFooodListLen; i++)
            {
                Int32 _blessedFooodList = 0;
                _blessedFooodList = _buf.getInt();
                blessedFooodList.Add(_blessedFooodList);
            }
            // With a positive bound that ends right after the list, blessedPlayerNum keeps its
            // current value, which is 0 on a fresh instance.
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            blessedPlayerNum = _buf.getInt();
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // A count above 32767 wraps in the Int16 cast, which leaves the reader out of step
            // with the bytes that follow.
            _buf.putShort((Int16)blessedFooodList.Count);
            for (int i = 0; i < blessedFooodList.Count; i++)
            {
                _buf.putInt(blessedFooodList[i]);
            }
            _buf.putInt(blessedPlayerNum);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)205);
            _buf.put((byte)52);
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
            _recBuf.put((byte)52);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Expects the body alone, with no order bytes, and reads it with bound checks off.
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
            str.Append("blessedFooodList").Append(":").Append(this.blessedFooodList.ToString()).Append(", ");
            str.Append("blessedPlayerNum").Append(":").Append(this.blessedPlayerNum.ToString()).Append(", ");
            str.Append("}");
            return str.ToString();
        }
    }
}
