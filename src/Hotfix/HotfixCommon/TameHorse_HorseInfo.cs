/*
 * Encodes a position id and a horse id as two 8-byte fields, position first. TameHorse_HorseList
 * stores these as its entries and writes each one behind a 4-byte prefix equal to this type's
 * fixed 16-byte size.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.HotfixCommon
{
    public class TameHorse_HorseInfo : ALBasicProtocolPack._IALProtocolStructure
    {
        private long positionId;
        private long horseId;

        public TameHorse_HorseInfo()
        {
            this.positionId = 0;
            this.horseId = 0;
        }

        public TameHorse_HorseInfo(long _positionId, long _horseId)
        {
            this.positionId = _positionId;
            this.horseId = _horseId;
        }

        public byte getMainOrder()
        {
            return 0;
        }
        public byte getSubOrder()
        {
            return 0;
        }

        public long getPositionId()
        {
            return this.positionId;
        }
        public void setPositionId(long _positionId)
        {
            this.positionId = _positionId;
        }






        public long getHorseId()
        {
            return this.horseId;
        }
        public void setHorseId(long _horseId)
        {
            this.horseId = _horseId;
        }







        /// <summary>
        /// A fixed 16 bytes; HorseList relies on it for each entry's prefix and for its own total.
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
        /// Reads position, then horse id. When HorseList calls this, _finalPos is the entry's start
        /// plus its prefix, so a prefix of 8 would fill only positionId.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            positionId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            horseId = _buf.getLong();
        }

        /// <summary>
        /// The order must match ReadUnzipBuf, since both fields are the same width and a swap would
        /// go undetected.
        /// </summary>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(positionId);
            _buf.putLong(horseId);
        }

        /// <summary>
        /// Allocates 16 + 2 bytes and writes two zero order bytes before the body.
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

        /// <summary>
        /// Wraps the array and reads with -1, so both fields are read without a bound.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(buf, -1);
        }
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }


        public override String ToString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("{");
            stb.Append("positionId").Append(":").Append(positionId.ToString()).Append(", ");
            stb.Append("horseId").Append(":").Append(horseId.ToString()).Append(", ");
            stb.Append("}");
            return stb.ToString();
        }
    }
}
