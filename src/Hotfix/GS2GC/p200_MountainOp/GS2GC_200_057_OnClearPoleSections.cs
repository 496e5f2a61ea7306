// Compiler Version: 2019.2.20.62348
namespace Hotfix.GS2GC.p200_MountainOp{
    using System;
    using ALBasicProtocolPack;

    /// <summary>
    /// Message 200/57 sent from game server to client. It carries no fields, so the whole wire form
    /// is just the two header bytes.
    /// </summary>
    public class GS2GC_200_057_OnClearPoleSections : _IALProtocolStructure {
        public GS2GC_200_057_OnClearPoleSections() {
        }

        /// <summary>
        /// The main order is the first header byte. It must match the 200 written by both
        /// makeFullPackage overloads, or a receiver will route the message wrongly.
        /// </summary>
        public byte getMainOrder(){
            return 200; // to get MainOrder
        }
        /// <summary>
        /// The sub order is the second header byte and must stay equal to the 57 written by
        /// makeFullPackage.
        /// </summary>
        public byte getSubOrder(){
            return 57; // to get SubOrder
        }

        // post: return -> 数据大小
        public int
        GetBufSize() {
            // With no fields the body size stays 0. Any field added later must add its byte width
            // here so the buffers allocated below are large enough.
            int _nSize = 0;
    
            return _nSize;
        } // end of GetBufSize

        // 取得整个协议的打包范围大小
        // post: return -> 打包范围大小
        public int
        GetFullPackBufSize() {
            // The 2 covers the main and sub order bytes written ahead of the body, so here the
            // result is always 2.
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
            // The buffer is sized for the header plus an empty body, which is exactly 2 bytes.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize() + 2);
            _packHelper.put((byte)200);
            _packHelper.put((byte)57);
            PutUnzipBuf(_packHelper);

            return _packHelper.getBuf();
        } // end of makeFullPackage
        // pre:  _recBuf != null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public void makeFullPackage(ALProtocolBuf _recBuf) {
            // A null target buffer is skipped silently and nothing is written.
            if (_recBuf == null) {
                return;
            }

            _recBuf.put((byte)200);
            _recBuf.put((byte)57);
            PutUnzipBuf(_recBuf);
        }

        // pre:  null
        // post: message main data has be made buff = MessageData.
        public byte[] makePackage() {
            // The body is empty, so this allocates a zero-sized buffer.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_packHelper);
            return _packHelper.getBuf();
        } // end of makePackage
        // pre:  _buf != null
        // post: message main data has be read from buf.
        public void readPackage(byte[] _buf) {
            // Reading consumes nothing because ReadUnzipBuf has no fields to read.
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
    } // end of class GS2GC_200_057_OnClearPoleSections
}
