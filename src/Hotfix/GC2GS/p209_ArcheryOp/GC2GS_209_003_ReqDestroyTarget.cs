// Compiler Version: 2019.2.20.62348
namespace Hotfix.GC2GS.p209_ArcheryOp{
    using System;
    using ALBasicProtocolPack;

    /// <summary>
    /// Client request 209/3 carrying two Int64 fields in the order chapterId, then targetId. The
    /// body is 16 bytes, or 18 with the header.
    /// </summary>
    public class GC2GS_209_003_ReqDestroyTarget : _IALProtocolStructure {
        // var: chapterId
        private Int64               chapterId;
        // var: targetId
        private Int64               targetId;
    
        public GC2GS_209_003_ReqDestroyTarget() {
            // These defaults remain for any field a bounded read does not reach.
            chapterId = 0L;	// 默认值 
            targetId = 0L;	// 默认值 
        }
        public GC2GS_209_003_ReqDestroyTarget(Int64 _chapterId, Int64 _targetId) {
            chapterId = _chapterId;
            targetId = _targetId;
        }
    
        /// <summary>
        /// This must equal the 209 written in makeFullPackage.
        /// </summary>
        public byte getMainOrder(){
            return 209; // to get MainOrder
        }
        /// <summary>
        /// This must equal the 3 written in makeFullPackage.
        /// </summary>
        public byte getSubOrder(){
            return 3; // to get SubOrder
        }
    
        // get 和 set 函数 
        public Int64 getChapterId() {
            return chapterId;
        }
        public void setChapterId(Int64 _chapterId) {
            chapterId = _chapterId;
        }
        public Int64 getTargetId() {
            return targetId;
        }
        public void setTargetId(Int64 _targetId) {
            targetId = _targetId;
        }
    
        // post: return -> 数据大小
        public int
        GetBufSize() {
            int _nSize = 0;
    
            // The field widths here must follow the order and types used in PutUnzipBuf and
            // ReadUnzipBuf.
            _nSize += 8; // chapterId
            _nSize += 8; // targetId
    
            return _nSize;
        } // end of GetBufSize

        // 取得整个协议的打包范围大小
        // post: return -> 打包范围大小
        public int
        GetFullPackBufSize() {
            // 16 + 2 = 18 bytes.
            return GetBufSize() + 2;
        } // end of GetFullPackBufSize

        // pre:  _buf -> 数据缓冲, _finalPos -> 解压范围结束位置或小于零表示直到buf结尾
        // post: 默认值
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos) {
            // Before each field the cursor is compared with a positive _finalPos. A shorter body
            // therefore fills chapterId only and leaves targetId unchanged.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
                return;
            }
            // get chapterId from buff
            chapterId = _buf.getLong(); //...to get Int64
            // For example, with _finalPos 8 counted from the body start, the read stops here after
            // chapterId.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
                return;
            }
            // get targetId from buff
            targetId = _buf.getLong(); //...to get Int64
        } // end of ReadUnzipBuf

        // pre:  _buf -> 数据缓冲
        // post: 数据填充完成
        public void PutUnzipBuf(ALProtocolBuf _buf) {
            // put chapterId to buff
            _buf.putLong(chapterId); //...to put Int64
            // put targetId to buff
            _buf.putLong(targetId); //...to put Int64
        } // end of PutUnzipBuf

        // pre:  null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public byte[] makeFullPackage() {
            // This allocates 18 bytes. Fields are written in the same order ReadUnzipBuf reads
            // them, and swapping them would exchange the two ids on the other side.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize() + 2);
            _packHelper.put((byte)209);
            _packHelper.put((byte)3);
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

            // The header is written first, then the body.
            _recBuf.put((byte)209);
            _recBuf.put((byte)3);
            PutUnzipBuf(_recBuf);
        }

        // pre:  null
        // post: message main data has be made buff = MessageData.
        public byte[] makePackage() {
            // This returns the 16-byte body without the order bytes.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_packHelper);
            return _packHelper.getBuf();
        } // end of makePackage
        // pre:  _buf != null
        // post: message main data has be read from buf.
        public void readPackage(byte[] _buf) {
            // An unbounded read needs at least 16 bytes in the array.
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
            // Output looks like "{chapterId:1, targetId:2, }".
            System.Text.StringBuilder _strHelper = new System.Text.StringBuilder();
            _strHelper.Append("{");

            // print chapterId
            _strHelper.Append("chapterId").Append(":").Append(chapterId.ToString()).Append(", ");

            // print targetId
            _strHelper.Append("targetId").Append(":").Append(targetId.ToString()).Append(", ");

            _strHelper.Append("}");

            return _strHelper.ToString();
        } // end of ToString
    } // end of class GC2GS_209_003_ReqDestroyTarget
}
