/*
 * Carries two 8-byte values sent to the client, written and read as two longs in a fixed order.
 * The body is always 16 bytes, and makeFullPackage puts the 205/53 order bytes in front to make
 * 18.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p205_FoodOp
{
    /// <summary>
    /// 重置宴会时间
    /// </summary>
    public class GS2GC_205_053_OnReset : _IALProtocolStructure
    {
        private Int64 time2StartDinner;
        private Int64 time2EndDinner;

        public GS2GC_205_053_OnReset()
        {
            this.time2StartDinner = (Int64)0L;
            this.time2EndDinner = (Int64)0L;
        }

        public GS2GC_205_053_OnReset(Int64 _time2StartDinner, Int64 _time2EndDinner)
        {
            this.time2StartDinner = _time2StartDinner;
            this.time2EndDinner = _time2EndDinner;
        }

        public byte getMainOrder()
        {
            return (byte)205;
        }

        public byte getSubOrder()
        {
            return (byte)53;
        }

        public Int64 getTime2StartDinner()
        {
            return this.time2StartDinner;
        }

        public void setTime2StartDinner(Int64 _time2StartDinner)
        {
            this.time2StartDinner = _time2StartDinner;
        }

        public Int64 getTime2EndDinner()
        {
            return this.time2EndDinner;
        }

        public void setTime2EndDinner(Int64 _time2EndDinner)
        {
            this.time2EndDinner = _time2EndDinner;
        }

        /// <summary>
        /// Two longs, so always 16 bytes, and 18 once GetFullPackBufSize adds the order bytes.
        /// </summary>
        public int GetBufSize()
        {
            int retSize = 0;
            retSize += 8;
            retSize += 8;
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
        /// Each long is guarded separately. With a positive bound reached after the first 8 bytes,
        /// time2EndDinner keeps its current value.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            //解出基本数据
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            time2StartDinner = _buf.getLong();
            if ((_finalPos > 0) && (_buf.getCurPos() >= _finalPos))
            {
                return;
            }
            time2EndDinner = _buf.getLong();
        }

        /// <summary>
        /// The order here must match ReadUnzipBuf: time2StartDinner first, then time2EndDinner.
        /// </summary>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(time2StartDinner);
            _buf.putLong(time2EndDinner);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)205);
            _buf.put((byte)53);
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
            _recBuf.put((byte)53);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Expects the 16-byte body alone, without the order bytes.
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
            str.Append("time2StartDinner").Append(":").Append(this.time2StartDinner.ToString()).Append(", ");
            str.Append("time2EndDinner").Append(":").Append(this.time2EndDinner.ToString()).Append(", ");
            str.Append("}");
            return str.ToString();
        }
    }
}
