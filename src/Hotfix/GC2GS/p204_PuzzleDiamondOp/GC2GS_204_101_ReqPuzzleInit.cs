/*
 * Represents the request with main order 204 and sub order 101, which has no payload. Its body
 * size is 0 and its full package consists only of the two order bytes. Reading does nothing beyond
 * the standard position check.
 */
namespace Hotfix.GC2GS.p204_PuzzleDiamondOp
{
    // 请求钻石解密初始化
    // GC2GS_204_101_ReqPuzzleInit
    public class GC2GS_204_101_ReqPuzzleInit : ALBasicProtocolPack._IALProtocolStructure
    {
        public GC2GS_204_101_ReqPuzzleInit()
        {
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 101;
        }

        public int GetBufSize()
        {
            return
                +0;
        }

        public int GetFullPackBufSize()
        {
            // The 2 order bytes plus a zero-byte body give 2.
            return 2 + GetBufSize();
        }

        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            // Follows the shared bounded-read pattern. With no fields, the method returns having
            // consumed nothing whether or not the check fires.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
        }

        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
        }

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
        /// Writes the header into a buffer the caller supplies, without allocating a new one. A
        /// null buffer makes this call do nothing.
        /// </summary>
        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) return;
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /// <summary>
        /// Produces the body alone, without order bytes; here that body is empty.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf l_buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(l_buf);
            return l_buf.getBuf();
        }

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
