// Compiler Version: 2019.2.20.62348
namespace Hotfix.GC2GS.p208_OnTimeGiftOp{
    using System;
    using ALBasicProtocolPack;

    /// <summary>
    /// Client request 208/2 carrying one Int32 id. The body is 4 bytes, not 8 like the Int64 fields
    /// elsewhere, so 6 bytes with the header.
    /// </summary>
    public class GC2GS_208_002_ReqTakeReward : _IALProtocolStructure {
        // var: id
        private Int32               id;
    
        public GC2GS_208_002_ReqTakeReward() {
            // id stays 0 if a bounded read stops before it.
            id = 0;	// 默认值 
        }
        public GC2GS_208_002_ReqTakeReward(Int32 _id) {
            id = _id;
        }
    
        /// <summary>
        /// This must equal the 208 in makeFullPackage.
        /// </summary>
        public byte getMainOrder(){
            return 208; // to get MainOrder
        }
        /// <summary>
        /// This must equal the 2 in makeFullPackage.
        /// </summary>
        public byte getSubOrder(){
            return 2; // to get SubOrder
        }
    
        // get 和 set 函数 
        public Int32 getId() {
            return id;
        }
        public void setId(Int32 _id) {
            id = _id;
        }
    
        // post: return -> 数据大小
        public int
        GetBufSize() {
            int _nSize = 0;
    
            // An Int32 takes 4 bytes. Changing id to Int64 would need 8 here and getLong/putLong
            // below.
            _nSize += 4; // id
    
            return _nSize;
        } // end of GetBufSize

        // 取得整个协议的打包范围大小
        // post: return -> 打包范围大小
        public int
        GetFullPackBufSize() {
            // 4 + 2 = 6 bytes.
            return GetBufSize() + 2;
        } // end of GetFullPackBufSize

        // pre:  _buf -> 数据缓冲, _finalPos -> 解压范围结束位置或小于零表示直到buf结尾
        // post: 默认值
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos) {
            // A positive _finalPos already reached leaves id unchanged. Zero or a negative value
            // reads unconditionally.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
                return;
            }
            // get id from buff
            id = _buf.getInt(); //...to get Int32
        } // end of ReadUnzipBuf

        // pre:  _buf -> 数据缓冲
        // post: 数据填充完成
        public void PutUnzipBuf(ALProtocolBuf _buf) {
            // put id to buff
            _buf.putInt(id); //...to put Int32
        } // end of PutUnzipBuf

        // pre:  null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public byte[] makeFullPackage() {
            // This allocates 6 bytes: two order bytes, then the 4-byte id.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize() + 2);
            _packHelper.put((byte)208);
            _packHelper.put((byte)2);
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

            // The header goes ahead of the body.
            _recBuf.put((byte)208);
            _recBuf.put((byte)2);
            PutUnzipBuf(_recBuf);
        }

        // pre:  null
        // post: message main data has be made buff = MessageData.
        public byte[] makePackage() {
            // This gives the 4-byte body only.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_packHelper);
            return _packHelper.getBuf();
        } // end of makePackage
        // pre:  _buf != null
        // post: message main data has be read from buf.
        public void readPackage(byte[] _buf) {
            // An unbounded read needs at least 4 bytes in the array.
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
            // Output looks like "{id:7, }".
            System.Text.StringBuilder _strHelper = new System.Text.StringBuilder();
            _strHelper.Append("{");

            // print id
            _strHelper.Append("id").Append(":").Append(id.ToString()).Append(", ");

            _strHelper.Append("}");

            return _strHelper.ToString();
        } // end of ToString
    } // end of class GC2GS_208_002_ReqTakeReward
}
