// Stand-in for the client's ALBasicProtocolPack.ALProtocolCommon: the field sizes of the wire
// format that ALProtocolBuf writes.
using System.Text;

namespace ALBasicProtocolPack
{
    public static class ALProtocolCommon
    {
        public const int __LENGTH_SHORT = 2;
        public const int __LENGTH_INT = 4;
        public const int __LENGTH_LONG = 8;

        /// <summary>What ALProtocolBuf.putString writes: a 2-byte length and the UTF-8 bytes.</summary>
        public static int GetStringBufSize(string _value)
        {
            return __LENGTH_SHORT + Encoding.UTF8.GetByteCount(_value ?? "");
        }
    }
}
