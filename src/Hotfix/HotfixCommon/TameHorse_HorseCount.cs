/*
 * Encodes a horse id and a count as two 8-byte fields in a fixed order, horseId first and count
 * second. Its size is constant, so the make methods allocate 16 bytes for the body, or 18 with the
 * two order bytes in front.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.HotfixCommon
{
    public class TameHorse_HorseCount : ALBasicProtocolPack._IALProtocolStructure
    {
        private long horseId;
        private long count;

        public TameHorse_HorseCount()
        {
            this.horseId = 0;
            this.count = 0;
        }

        public TameHorse_HorseCount(long _horseId, long _count)
        {
            this.horseId = _horseId;
            this.count = _count;
        }

        public byte getMainOrder()
        {
            return 0;
        }
        public byte getSubOrder()
        {
            return 0;
        }

        public long getHorseId()
        {
            return this.horseId;
        }
        public void setHorseId(long _horseId)
        {
            this.horseId = _horseId;
        }






        public long getCount()
        {
            return this.count;
        }
        public void setCount(long _count)
        {
            this.count = _count;
        }







        /// <summary>
        /// Two longs at 8 bytes each make 16, independent of the field values.
        /// </summary>
        public int GetBufSize()
        {
            return 16; ;
        }

        public int GetFullPackBufSize()
        {
            return 18; ;
        }

        /// <summary>
        /// With a positive _finalPos, a slice that ends right after horseId leaves count at its
        /// previous value (0 on a new instance).
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            horseId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            count = _buf.getLong();
        }

        /// <summary>
        /// The order must match ReadUnzipBuf; swapping these two lines would swap the values on the
        /// reading side without any error.
        /// </summary>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(horseId);
            _buf.putLong(count);
        }

        /// <summary>
        /// Produces 18 bytes in all: main order 0, sub order 0, then the 16-byte body.
        /// </summary>
        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(getMainOrder());
            buf.put(getSubOrder());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(buf, -1);
        }
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }


        /// <summary>
        /// Outputs, for example, "{horseId:5, count:2, }".
        /// </summary>
        public override String ToString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("{");
            stb.Append("horseId").Append(":").Append(horseId.ToString()).Append(", ");
            stb.Append("count").Append(":").Append(count.ToString()).Append(", ");
            stb.Append("}");
            return stb.ToString();
        }
    }
}
