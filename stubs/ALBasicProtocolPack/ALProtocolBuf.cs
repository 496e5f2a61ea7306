// Stand-in for the client's ALBasicProtocolPack.ALProtocolBuf: a fixed-size byte buffer with a
// cursor. Big-endian throughout; a string is a 2-byte length followed by its UTF-8 bytes.
using System;
using System.Buffers.Binary;
using System.Text;

namespace ALBasicProtocolPack
{
    public class ALProtocolBuf
    {
        private readonly byte[] _m_buf;
        private int _m_pos;

        public ALProtocolBuf(byte[] _buf)
        {
            _m_buf = _buf;
            _m_pos = 0;
        }

        public static ALProtocolBuf allocate(int _size)
        {
            return new ALProtocolBuf(new byte[_size]);
        }

        public byte[] getBuf() { return _m_buf; }
        public int getCurPos() { return _m_pos; }
        public void setPosition(int _pos) { _m_pos = _pos; }

        private Span<byte> _take(int _len)
        {
            Span<byte> span = _m_buf.AsSpan(_m_pos, _len);
            _m_pos += _len;
            return span;
        }

        public void put(byte _value) { _take(1)[0] = _value; }
        public byte get() { return _take(1)[0]; }

        public void putShort(short _value) { BinaryPrimitives.WriteInt16BigEndian(_take(2), _value); }
        public short getShort() { return BinaryPrimitives.ReadInt16BigEndian(_take(2)); }

        public void putInt(int _value) { BinaryPrimitives.WriteInt32BigEndian(_take(4), _value); }
        public int getInt() { return BinaryPrimitives.ReadInt32BigEndian(_take(4)); }

        public void putLong(long _value) { BinaryPrimitives.WriteInt64BigEndian(_take(8), _value); }
        public long getLong() { return BinaryPrimitives.ReadInt64BigEndian(_take(8)); }

        public void putFloat(float _value) { BinaryPrimitives.WriteSingleBigEndian(_take(4), _value); }
        public float getFloat() { return BinaryPrimitives.ReadSingleBigEndian(_take(4)); }

        public void putString(string _value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(_value ?? "");
            putShort((short)bytes.Length);
            bytes.CopyTo(_take(bytes.Length));
        }

        public string getString()
        {
            int len = getShort();
            return Encoding.UTF8.GetString(_take(len));
        }
    }
}
