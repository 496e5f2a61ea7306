/*
 * Represents the request with main order 204 and sub order 103, which carries no data. The full
 * package is just the two order bytes. makePackage and the read methods work on an empty body, so
 * the request is identified only by its order codes.
 */
namespace Hotfix.GC2GS.p204_PuzzleDiamondOp
{
    // 请求随机十次
    // GC2GS_204_103_ReqRollTen
    public class GC2GS_204_103_ReqRollTen : ALBasicProtocolPack._IALProtocolStructure
    {
        public GC2GS_204_103_ReqRollTen()
        {
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 103;
        }

        /// <summary>
        /// No fields, so the body is 0 bytes and the full package is 2.
        /// </summary>
        public int GetBufSize()
        {
            return
                +0;
        }

        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }

        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
        }

        /// <summary>
        /// Allocates 2 bytes, then writes the main order followed by the sub order. PutUnzipBuf
        /// adds nothing after them.
        /// </summary>
        public byte[] makeFullPackage()
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf =
                ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
            l_buf.put(getMainOrder());
            l_buf.put(getSubOrder());
            PutUnzipBuf(l_buf);
            return l_buf.getBuf();
        }

        /// <summary>
        /// Header-only write into a buffer the caller supplies. A null buffer returns at once, with
        /// nothing written.
        /// </summary>
        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) return;
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /// <summary>
        /// Allocates a zero-length body and writes nothing into it, because there are no fields.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(l_buf);
            return l_buf.getBuf();
        }

        /// <summary>
        /// Wraps the raw bytes and reads with no end bound. No field is read, so the bytes are not
        /// examined.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf = new ALBasicProtocolPack.ALProtocolBuf(_buf);

            ReadUnzipBuf(l_buf, -1);
        }

        public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");

            sb.Append("}");
            return sb.ToString();
        }
    }
}
