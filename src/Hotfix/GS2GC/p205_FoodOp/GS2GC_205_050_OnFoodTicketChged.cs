/*
 * Carries one food-ticket count pushed from server to client, encoded as a single 4-byte int.
 * GetBufSize gives 4, makeFullPackage puts the 205/50 order bytes in front to make a 6-byte
 * package, and makePackage and readPackage handle the bare 4-byte body.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p205_FoodOp
{
    /// <summary>
    /// 推送我的粮票更改
    /// </summary>
    public class GS2GC_205_050_OnFoodTicketChged : _IALProtocolStructure
    {
        private Int32 foodTicket;

        public GS2GC_205_050_OnFoodTicketChged()
        {
            this.foodTicket = (Int32)0;
        }

        public GS2GC_205_050_OnFoodTicketChged(Int32 _foodTicket)
        {
            this.foodTicket = _foodTicket;
        }

        public byte getMainOrder()
        {
            return (byte)205;
        }

        public byte getSubOrder()
        {
            return (byte)50;
        }

        public Int32 getFoodTicket()
        {
            return this.foodTicket;
        }

        public void setFoodTicket(Int32 _foodTicket)
        {
            this.foodTicket = _foodTicket;
        }

        /// <summary>
        /// The body is one int, so this is always 4, and GetFullPackBufSize adds 2 to give 6.
        /// </summary>
        public int GetBufSize()
        {
            int retSize = 0;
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

        /// <summary>
        /// If a positive _finalPos has already been reached, foodTicket keeps its value.
        /// readPackage passes -1, so the int is always read there.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            //解出基本数据
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            foodTicket = _buf.getInt();
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(foodTicket);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)205);
            _buf.put((byte)50);
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Does nothing when the buffer is null. Otherwise it writes 205, then 50, then the int.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put((byte)205);
            _recBuf.put((byte)50);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Expects only the 4-byte body, without the order bytes.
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
            str.Append("foodTicket").Append(":").Append(this.foodTicket.ToString()).Append(", ");
            str.Append("}");
            return str.ToString();
        }
    }
}
