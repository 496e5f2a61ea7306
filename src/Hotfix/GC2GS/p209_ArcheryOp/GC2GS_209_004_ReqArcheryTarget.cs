// Compiler Version: 2019.2.20.62348
namespace Hotfix.GC2GS.p209_ArcheryOp{
    using System;
    using ALBasicProtocolPack;

    /// <summary>
    /// Client request 209/4 carrying four Int64 fields in the order chapterId, targetId,
    /// positionId, useSkillId. The body is 32 bytes, or 34 with the header.
    /// </summary>
    public class GC2GS_209_004_ReqArcheryTarget : _IALProtocolStructure {
        // var: chapterId
        private Int64               chapterId;
        // var: targetId
        private Int64               targetId;
        // var: positionId
        private Int64               positionId;
        // var: useSkillId
        private Int64               useSkillId;
    
        public GC2GS_209_004_ReqArcheryTarget() {
            // Each default survives when a bounded read stops before that field.
            chapterId = 0L;	// 默认值 
            targetId = 0L;	// 默认值 
            positionId = 0L;	// 默认值 
            useSkillId = 0L;	// 默认值 
        }
        public GC2GS_209_004_ReqArcheryTarget(Int64 _chapterId, Int64 _targetId, Int64 _positionId, Int64 _useSkillId) {
            chapterId = _chapterId;
            targetId = _targetId;
            positionId = _positionId;
            useSkillId = _useSkillId;
        }
    
        /// <summary>
        /// This must equal the 209 written in makeFullPackage.
        /// </summary>
        public byte getMainOrder(){
            return 209; // to get MainOrder
        }
        /// <summary>
        /// This must equal the 4 written in makeFullPackage.
        /// </summary>
        public byte getSubOrder(){
            return 4; // to get SubOrder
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
        public Int64 getPositionId() {
            return positionId;
        }
        public void setPositionId(Int64 _positionId) {
            positionId = _positionId;
        }
        public Int64 getUseSkillId() {
            return useSkillId;
        }
        public void setUseSkillId(Int64 _useSkillId) {
            useSkillId = _useSkillId;
        }
    
        // post: return -> 数据大小
        public int
        GetBufSize() {
            int _nSize = 0;
    
            // Four fields of 8 bytes each give 32. The order must match both PutUnzipBuf and
            // ReadUnzipBuf.
            _nSize += 8; // chapterId
            _nSize += 8; // targetId
            _nSize += 8; // positionId
            _nSize += 8; // useSkillId
    
            return _nSize;
        } // end of GetBufSize

        // 取得整个协议的打包范围大小
        // post: return -> 打包范围大小
        public int
        GetFullPackBufSize() {
            // 32 + 2 = 34 bytes.
            return GetBufSize() + 2;
        } // end of GetFullPackBufSize

        // pre:  _buf -> 数据缓冲, _finalPos -> 解压范围结束位置或小于零表示直到buf结尾
        // post: 默认值
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos) {
            // Every field is guarded by the same check. A positive _finalPos cuts the read at a
            // field boundary and keeps the old values after it. Zero or a negative value reads all
            // four.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
                return;
            }
            // get chapterId from buff
            chapterId = _buf.getLong(); //...to get Int64
            // For example, with _finalPos 16 counted from the body start, only chapterId and
            // targetId are read.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
                return;
            }
            // get targetId from buff
            targetId = _buf.getLong(); //...to get Int64
            // positionId is reached only if at least 16 bytes of the body lie before _finalPos.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
                return;
            }
            // get positionId from buff
            positionId = _buf.getLong(); //...to get Int64
            // useSkillId is the last field and is read only when the bound allows 24 or more bytes
            // before it.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
                return;
            }
            // get useSkillId from buff
            useSkillId = _buf.getLong(); //...to get Int64
        } // end of ReadUnzipBuf

        // pre:  _buf -> 数据缓冲
        // post: 数据填充完成
        public void PutUnzipBuf(ALProtocolBuf _buf) {
            // put chapterId to buff
            _buf.putLong(chapterId); //...to put Int64
            // put targetId to buff
            _buf.putLong(targetId); //...to put Int64
            // put positionId to buff
            _buf.putLong(positionId); //...to put Int64
            // put useSkillId to buff
            _buf.putLong(useSkillId); //...to put Int64
        } // end of PutUnzipBuf

        // pre:  null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public byte[] makeFullPackage() {
            // This allocates 34 bytes. The header goes first, then the fields in declaration
            // order.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize() + 2);
            _packHelper.put((byte)209);
            _packHelper.put((byte)4);
            PutUnzipBuf(_packHelper);

            return _packHelper.getBuf();
        } // end of makeFullPackage
        // pre:  _recBuf != null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public void makeFullPackage(ALProtocolBuf _recBuf) {
            // Passing null writes nothing.
            if (_recBuf == null) {
                return;
            }

            // The order bytes must come ahead of the body.
            _recBuf.put((byte)209);
            _recBuf.put((byte)4);
            PutUnzipBuf(_recBuf);
        }

        // pre:  null
        // post: message main data has be made buff = MessageData.
        public byte[] makePackage() {
            // This gives the 32-byte body only.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_packHelper);
            return _packHelper.getBuf();
        } // end of makePackage
        // pre:  _buf != null
        // post: message main data has be read from buf.
        public void readPackage(byte[] _buf) {
            // An unbounded read requires at least 32 bytes in the array.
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
            // Output lists all four fields, each followed by ", ", including the last.
            System.Text.StringBuilder _strHelper = new System.Text.StringBuilder();
            _strHelper.Append("{");

            // print chapterId
            _strHelper.Append("chapterId").Append(":").Append(chapterId.ToString()).Append(", ");

            // print targetId
            _strHelper.Append("targetId").Append(":").Append(targetId.ToString()).Append(", ");

            // print positionId
            _strHelper.Append("positionId").Append(":").Append(positionId.ToString()).Append(", ");

            // print useSkillId
            _strHelper.Append("useSkillId").Append(":").Append(useSkillId.ToString()).Append(", ");

            _strHelper.Append("}");

            return _strHelper.ToString();
        } // end of ToString
    } // end of class GC2GS_209_004_ReqArcheryTarget
}
