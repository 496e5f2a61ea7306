// Compiler Version: 2019.2.20.62348
namespace Hotfix.GC2GS.p209_ArcheryOp{
    using System;
    using ALBasicProtocolPack;

    /// <summary>
    /// Client request 209/8 carrying one Int64 chapterId. The body is 8 bytes, or 10 with the
    /// header.
    /// </summary>
    public class GC2GS_209_008_ReqStartChapter : _IALProtocolStructure {
        // var: chapterId
        private Int64               chapterId;
    
        public GC2GS_209_008_ReqStartChapter() {
            // chapterId stays 0 if a bounded read stops before it.
            chapterId = 0L;	// 默认值 
        }
        public GC2GS_209_008_ReqStartChapter(Int64 _chapterId) {
            chapterId = _chapterId;
        }
    
        /// <summary>
        /// This must match the 209 in makeFullPackage.
        /// </summary>
        public byte getMainOrder(){
            return 209; // to get MainOrder
        }
        /// <summary>
        /// This must match the 8 in makeFullPackage.
        /// </summary>
        public byte getSubOrder(){
            return 8; // to get SubOrder
        }
    
        // get 和 set 函数 
        public Int64 getChapterId() {
            return chapterId;
        }
        public void setChapterId(Int64 _chapterId) {
            chapterId = _chapterId;
        }
    
        // post: return -> 数据大小
        public int
        GetBufSize() {
            int _nSize = 0;
    
            // The 8 bytes must agree with the putLong in PutUnzipBuf.
            _nSize += 8; // chapterId
    
            return _nSize;
        } // end of GetBufSize

        // 取得整个协议的打包范围大小
        // post: return -> 打包范围大小
        public int
        GetFullPackBufSize() {
            // 8 + 2 = 10 bytes.
            return GetBufSize() + 2;
        } // end of GetFullPackBufSize

        // pre:  _buf -> 数据缓冲, _finalPos -> 解压范围结束位置或小于零表示直到buf结尾
        // post: 默认值
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos) {
            // A positive _finalPos already reached means the field is absent and the old value is
            // kept. Zero or a negative value always reads.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
                return;
            }
            // get chapterId from buff
            chapterId = _buf.getLong(); //...to get Int64
        } // end of ReadUnzipBuf

        // pre:  _buf -> 数据缓冲
        // post: 数据填充完成
        public void PutUnzipBuf(ALProtocolBuf _buf) {
            // put chapterId to buff
            _buf.putLong(chapterId); //...to put Int64
        } // end of PutUnzipBuf

        // pre:  null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public byte[] makeFullPackage() {
            // This allocates 10 bytes, header first, then chapterId.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize() + 2);
            _packHelper.put((byte)209);
            _packHelper.put((byte)8);
            PutUnzipBuf(_packHelper);

            return _packHelper.getBuf();
        } // end of makeFullPackage
        // pre:  _recBuf != null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public void makeFullPackage(ALProtocolBuf _recBuf) {
            // A null buffer is ignored.
            if (_recBuf == null) {
                return;
            }

            // The header must be written before the body.
            _recBuf.put((byte)209);
            _recBuf.put((byte)8);
            PutUnzipBuf(_recBuf);
        }

        // pre:  null
        // post: message main data has be made buff = MessageData.
        public byte[] makePackage() {
            // This returns the 8-byte body only.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_packHelper);
            return _packHelper.getBuf();
        } // end of makePackage
        // pre:  _buf != null
        // post: message main data has be read from buf.
        public void readPackage(byte[] _buf) {
            // An unbounded read needs at least 8 bytes in the array.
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
            // Output looks like "{chapterId:3, }", including the trailing ", ".
            System.Text.StringBuilder _strHelper = new System.Text.StringBuilder();
            _strHelper.Append("{");

            // print chapterId
            _strHelper.Append("chapterId").Append(":").Append(chapterId.ToString()).Append(", ");

            _strHelper.Append("}");

            return _strHelper.ToString();
        } // end of ToString
    } // end of class GC2GS_209_008_ReqStartChapter
}
