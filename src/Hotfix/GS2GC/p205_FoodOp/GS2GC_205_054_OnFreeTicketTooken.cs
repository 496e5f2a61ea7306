/*
 * Signals an event to the client with an empty body, so only the message identity carries meaning.
 * makeFullPackage yields just the two order bytes 205 and 54, makePackage yields an empty array of
 * size 0, and reading consumes nothing.
 */
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p205_FoodOp
{
    /// <summary>
    /// 食材城市：每日免费领取食材成功后，通知玩家
    /// </summary>
    public class GS2GC_205_054_OnFreeTicketTooken : _IALProtocolStructure
    {
        public GS2GC_205_054_OnFreeTicketTooken()
        {
        }

        public byte getMainOrder()
        {
            return (byte)205;
        }

        public byte getSubOrder()
        {
            return (byte)54;
        }

        /// <summary>
        /// There are no fields, so the body size is 0 and GetFullPackBufSize returns 2.
        /// </summary>
        public int GetBufSize()

        {

            int retSize = 0;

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
        /// Reads nothing and leaves the cursor where it is, so readPackage has no effect on any
        /// input.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
        }

        /// <summary>
        /// The result is just the two bytes 205 and 54.
        /// </summary>
        public byte[] makeFullPackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)205);
            _buf.put((byte)54);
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
            _recBuf.put((byte)54);
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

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
            str.Append("}");
            return str.ToString();
        }

    }
}
