// Compiler Version: 2019.2.20.62348
namespace Hotfix.GC2GS.p208_OnTimeGiftOp{
    using System;
    using ALBasicProtocolPack;

    /// <summary>
    /// Client request 208/1 with no fields. Only the two header bytes are sent.
    /// </summary>
    public class GC2GS_208_001_ReqOnTimeGiftInit : _IALProtocolStructure {
        public GC2GS_208_001_ReqOnTimeGiftInit() {
        }

        /// <summary>
        /// This must equal the 208 in makeFullPackage.
        /// </summary>
        public byte getMainOrder(){
            return 208; // to get MainOrder
        }
        /// <summary>
        /// This must equal the 1 in makeFullPackage.
        /// </summary>
        public byte getSubOrder(){
            return 1; // to get SubOrder
        }

        // post: return -> 数据大小
        public int
        GetBufSize() {
            // The body is empty. A new field must add its byte width here.
            int _nSize = 0;
    
            return _nSize;
        } // end of GetBufSize

        // 取得整个协议的打包范围大小
        // post: return -> 打包范围大小
        public int
        GetFullPackBufSize() {
            // The full size is the 2 header bytes.
            return GetBufSize() + 2;
        } // end of GetFullPackBufSize

        // pre:  _buf -> 数据缓冲, _finalPos -> 解压范围结束位置或小于零表示直到buf结尾
        // post: 默认值
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos) {
        } // end of ReadUnzipBuf

        // pre:  _buf -> 数据缓冲
        // post: 数据填充完成
        public void PutUnzipBuf(ALProtocolBuf _buf) {
        } // end of PutUnzipBuf

        // pre:  null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public byte[] makeFullPackage() {
            // This allocates exactly 2 bytes, main order first.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize() + 2);
            _packHelper.put((byte)208);
            _packHelper.put((byte)1);
            PutUnzipBuf(_packHelper);

            return _packHelper.getBuf();
        } // end of makeFullPackage
        // pre:  _recBuf != null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public void makeFullPackage(ALProtocolBuf _recBuf) {
            // A null buffer is skipped and nothing is written.
            if (_recBuf == null) {
                return;
            }

            _recBuf.put((byte)208);
            _recBuf.put((byte)1);
            PutUnzipBuf(_recBuf);
        }

        // pre:  null
        // post: message main data has be made buff = MessageData.
        public byte[] makePackage() {
            // The body buffer has zero size.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_packHelper);
            return _packHelper.getBuf();
        } // end of makePackage
        // pre:  _buf != null
        // post: message main data has be read from buf.
        public void readPackage(byte[] _buf) {
            // Nothing is read from the array.
            ALProtocolBuf _packHelper = new ALProtocolBuf(_buf);
            ReadUnzipBuf(_packHelper, -1);
        } // end of readPackage
        // pre:  _buf -> 数据缓冲
        // post: message main data has be read from _buf.
        public void readPackage(ALProtocolBuf _buf) {
            ReadUnzipBuf(_buf, -1);
        } // end of readPackage
        // desc: 格式化协议数据为字符串
        public override String ToString() {
            System.Text.StringBuilder _strHelper = new System.Text.StringBuilder();
            _strHelper.Append("{");

            _strHelper.Append("}");

            return _strHelper.ToString();
        } // end of ToString
    } // end of class GC2GS_208_001_ReqOnTimeGiftInit
}
