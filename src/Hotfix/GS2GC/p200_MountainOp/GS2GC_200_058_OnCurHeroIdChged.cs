// Compiler Version: 2019.2.20.62348
namespace Hotfix.GS2GC.p200_MountainOp{
    using System;
    using ALBasicProtocolPack;

    /// <summary>
    /// Server notice 200/58 carrying one Int64 hero id. The body is 8 bytes, or 10 bytes with the
    /// header.
    /// </summary>
    public class GS2GC_200_058_OnCurHeroIdChged : _IALProtocolStructure {
        // var: curHeroId
        private Int64               curHeroId;
    
        public GS2GC_200_058_OnCurHeroIdChged() {
            // 0 is the value kept when a read stops before the field.
            curHeroId = 0L;	// 默认值 
        }
        public GS2GC_200_058_OnCurHeroIdChged(Int64 _curHeroId) {
            curHeroId = _curHeroId;
        }
    
        /// <summary>
        /// This value must match the 200 written by both makeFullPackage overloads.
        /// </summary>
        public byte getMainOrder(){
            return 200; // to get MainOrder
        }
        /// <summary>
        /// This value must match the 58 written by both makeFullPackage overloads.
        /// </summary>
        public byte getSubOrder(){
            return 58; // to get SubOrder
        }
    
        // get 和 set 函数 
        public Int64 getCurHeroId() {
            return curHeroId;
        }
        public void setCurHeroId(Int64 _curHeroId) {
            curHeroId = _curHeroId;
        }
    
        // post: return -> 数据大小
        public int
        GetBufSize() {
            int _nSize = 0;
    
            // An Int64 takes 8 bytes. This must agree with the putLong in PutUnzipBuf or the
            // allocated buffer will be too small.
            _nSize += 8; // curHeroId
    
            return _nSize;
        } // end of GetBufSize

        // 取得整个协议的打包范围大小
        // post: return -> 打包范围大小
        public int
        GetFullPackBufSize() {
            // The 2 header bytes plus the 8-byte body give 10.
            return GetBufSize() + 2;
        } // end of GetFullPackBufSize

        // pre:  _buf -> 数据缓冲, _finalPos -> 解压范围结束位置或小于零表示直到buf结尾
        // post: 默认值
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos) {
            // A positive _finalPos marks where this message's data ends. If the cursor is already
            // there, curHeroId keeps its previous value. Zero or a negative value reads
            // unconditionally.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) {
                return;
            }
            // get curHeroId from buff
            curHeroId = _buf.getLong(); //...to get Int64
        } // end of ReadUnzipBuf

        // pre:  _buf -> 数据缓冲
        // post: 数据填充完成
        public void PutUnzipBuf(ALProtocolBuf _buf) {
            // put curHeroId to buff
            _buf.putLong(curHeroId); //...to put Int64
        } // end of PutUnzipBuf

        // pre:  null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public byte[] makeFullPackage() {
            // The buffer is 10 bytes: two order bytes, then the 8-byte id. The header must be
            // written before the body.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize() + 2);
            _packHelper.put((byte)200);
            _packHelper.put((byte)58);
            PutUnzipBuf(_packHelper);

            return _packHelper.getBuf();
        } // end of makeFullPackage
        // pre:  _recBuf != null
        // post: message main data has be filled buff = msgId.SubId.MessageData.
        public void makeFullPackage(ALProtocolBuf _recBuf) {
            // A null buffer is ignored, so nothing is written.
            if (_recBuf == null) {
                return;
            }

            // The header is put ahead of the body in the caller's buffer, from its current
            // position.
            _recBuf.put((byte)200);
            _recBuf.put((byte)58);
            PutUnzipBuf(_recBuf);
        }

        // pre:  null
        // post: message main data has be made buff = MessageData.
        public byte[] makePackage() {
            // This produces the 8-byte body only, without the order bytes.
            ALProtocolBuf _packHelper = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_packHelper);
            return _packHelper.getBuf();
        } // end of makePackage
        // pre:  _buf != null
        // post: message main data has be read from buf.
        public void readPackage(byte[] _buf) {
            // Passing -1 reads to the end of the array, so _buf must hold at least 8 bytes from
            // its start.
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
            // Each field is followed by ", ", including the last one, for example "{curHeroId:5,
            // }".
            System.Text.StringBuilder _strHelper = new System.Text.StringBuilder();
            _strHelper.Append("{");

            // print curHeroId
            _strHelper.Append("curHeroId").Append(":").Append(curHeroId.ToString()).Append(", ");

            _strHelper.Append("}");

            return _strHelper.ToString();
        } // end of ToString
    } // end of class GS2GC_200_058_OnCurHeroIdChged
}
