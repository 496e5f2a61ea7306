/*
 * Carries an update with a single nested Intimacy_makeBraceletInfo value, framed on the wire by a
 * 4-byte length. PutUnzipBuf writes the nested value's GetBufSize and then the nested bytes.
 * ReadUnzipBuf reads that length, lets the nested reader work within it, and then moves the cursor
 * to the frame end. makeFullPackage adds the order bytes 201 and 50, and makePackage writes only
 * the framed payload.
 */
using System;
using ALBasicProtocolPack;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    public class GS2GC_201_050_OnUpdateMakeBracelete : _IALProtocolStructure
    {
        /// <summary>
        /// Created fresh by the default constructor. The other constructor and the setter store the
        /// reference given, and a null makes size, write and ToString calls throw.
        /// </summary>
        private Intimacy_makeBraceletInfo makeBraceletInfo;                //  节奏大师的串王玩法
        
        public GS2GC_201_050_OnUpdateMakeBracelete()
        {
          makeBraceletInfo = new Intimacy_makeBraceletInfo();
        }
        
        public GS2GC_201_050_OnUpdateMakeBracelete(Intimacy_makeBraceletInfo _makeBraceletInfo)
        {
          makeBraceletInfo = _makeBraceletInfo;
        }
        
        public byte getMainOrder()
        {
           return 201;
        }

        public byte getSubOrder()
        {
           return 50;
        }

        public Intimacy_makeBraceletInfo getMakeBraceletInfo()
        {
          return makeBraceletInfo;
        }
         
        public void setMakeBraceletInfo(Intimacy_makeBraceletInfo _makeBraceletInfo)
        {
          makeBraceletInfo = _makeBraceletInfo;
        }
        
       /// <summary>
       /// The payload is the 4-byte length plus whatever the nested value reports. For example, if
       /// it reported 20, this returns 24, and the full packet is 26.
       /// </summary>
       public int GetBufSize()
       {
           int len = 0;
           len += 4; //sizeof(int)// 指明子结构体长度
           len += makeBraceletInfo.GetBufSize();
           return len;
       }

       public int GetFullPackBufSize()
       {
           return GetBufSize() + 2;
       }
        
       /// <summary>
       /// If the frame is already exhausted at a positive _finalPos, the nested value is left
       /// untouched. Otherwise the nested read is bounded to _curPos + _maxSize, and setPosition
       /// then jumps there, so bytes the nested reader leaves unread are skipped. Example: a length
       /// of 20 read with the cursor at 6 bounds the nested read to 26, and the cursor ends at 26.
       /// </summary>
       public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
       {
           // 检查是否有makeBraceletInfo字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           int _maxSize = _buf.getInt();
           int _curPos = _buf.getCurPos();
           makeBraceletInfo.ReadUnzipBuf(_buf, _curPos + _maxSize);
           _buf.setPosition(_curPos + _maxSize);
       }

       /// <summary>
       /// The prefix is the nested value's own GetBufSize, so it must equal the bytes its
       /// PutUnzipBuf writes, or the reader would land in the wrong place.
       /// </summary>
       public void PutUnzipBuf(ALProtocolBuf _buf)
       {
           _buf.putInt(makeBraceletInfo.GetBufSize());
           makeBraceletInfo.PutUnzipBuf(_buf);
       }

       public byte[] makeFullPackage()
       {
           ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
           _buf.put((Byte)201);
           _buf.put((Byte)50);
           PutUnzipBuf(_buf);
           return _buf.getBuf();
       }

       /// <summary>
       /// A null buffer is ignored; otherwise the order bytes and framed payload are appended at
       /// the buffer's cursor.
       /// </summary>
       public void makeFullPackage(ALProtocolBuf _recBuf)
       {
           if (_recBuf == null)
           {
               return;
           }
           _recBuf.put((Byte)201);
           _recBuf.put((Byte)50);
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
           ALProtocolBuf _outBuf = new ALProtocolBuf(_buf);
           ReadUnzipBuf(_outBuf, -1);
       }

       public void readPackage(ALProtocolBuf _buf)
       {
           ReadUnzipBuf(_buf, -1);
       }

        #region ToString
        public override string ToString()
        {
            System.Text.StringBuilder _builder = new System.Text.StringBuilder();
            _builder.Append("{");
            _builder.Append("makeBraceletInfo").Append(":").Append(makeBraceletInfo.ToString()).Append(", ");
            _builder.Append("}");
            return _builder.ToString();
        }
        #endregion
    }
}
