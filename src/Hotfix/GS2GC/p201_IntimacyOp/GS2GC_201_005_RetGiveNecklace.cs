/*
 * Carries the reply to a give-necklace request, an error code and a long increment, with the same
 * wire layout as the bracelet reply but sub order 5. PutUnzipBuf emits the int and then the long.
 * makeFullPackage adds the two order bytes 201 and 5, and makePackage leaves them out. readPackage
 * hands the bytes to ReadUnzipBuf with an end bound of -1, which makes every field mandatory. The
 * two orders and the field sequence identify this packet to the receiver, so none of them can
 * change on one side only.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    /// <summary>
    /// The header bytes written in both makeFullPackage overloads repeat getMainOrder and
    /// getSubOrder, so all four places must stay in step.
    /// </summary>
    public class GS2GC_201_005_RetGiveNecklace : _IALProtocolStructure
    {
        private int                      errCode;                       //  返回错误码
        private long                     addChm;                        //  CHM增量
        
        public GS2GC_201_005_RetGiveNecklace()
        {
          errCode = 0;
          addChm = 0;
        }
        
        public GS2GC_201_005_RetGiveNecklace(int _errCode,long _addChm)
        {
          errCode = _errCode;
          addChm = _addChm;
        }
        
        public byte getMainOrder()
        {
           return 201;
        }

        public byte getSubOrder()
        {
           return 5;
        }

        public int getErrCode()
        {
          return errCode;
        }
         
        public void setErrCode(int _errCode)
        {
          errCode = _errCode;
        }

        public long getAddChm()
        {
          return addChm;
        }
         
        public void setAddChm(long _addChm)
        {
          addChm = _addChm;
        }
        
       /// <summary>
       /// Always returns 12 (int 4 + long 8). The two allocating pack methods size their buffers
       /// from this value, so it must track PutUnzipBuf exactly.
       /// </summary>
       public int GetBufSize()
       {
           int len = 0;
           len += 4;//sizeof(int);
           len += 8;//sizeof(long);
           return len;
       }

       /// <summary>
       /// The payload plus two order bytes, which is 14 here.
       /// </summary>
       public int GetFullPackBufSize()
       {
           return GetBufSize() + 2;
       }
        
       /// <summary>
       /// With a positive _finalPos, each field is read only while the cursor is still before that
       /// offset. For example, a frame ending 4 bytes after the start yields errCode, while addChm
       /// keeps its existing value. The value -1 from readPackage skips every check, so a buffer
       /// that is too short fails inside getInt or getLong instead of stopping early.
       /// </summary>
       public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
       {
           // 检查是否有errCode字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           errCode = _buf.getInt();

           // 检查是否有addChm字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           addChm = _buf.getLong();
       }

       public void PutUnzipBuf(ALProtocolBuf _buf)
       {
           _buf.putInt(errCode);
           _buf.putLong(addChm);
       }

       public byte[] makeFullPackage()
       {
           ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
           _buf.put((Byte)201);
           _buf.put((Byte)5);
           PutUnzipBuf(_buf);
           return _buf.getBuf();
       }

       /// <summary>
       /// Returns silently on null. Otherwise it appends 201, 5 and the payload wherever the
       /// supplied buffer's cursor currently sits.
       /// </summary>
       public void makeFullPackage(ALProtocolBuf _recBuf)
       {
           if (_recBuf == null)
           {
               return;
           }
           _recBuf.put((Byte)201);
           _recBuf.put((Byte)5);
           PutUnzipBuf(_recBuf);
       }

       /// <summary>
       /// Payload-only encoding without the order bytes, meant for contexts where the caller frames
       /// the message itself.
       /// </summary>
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
            _builder.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
            _builder.Append("addChm").Append(":").Append(addChm.ToString()).Append(", ");
            _builder.Append("}");
            return _builder.ToString();
        }
        #endregion
    }
}
