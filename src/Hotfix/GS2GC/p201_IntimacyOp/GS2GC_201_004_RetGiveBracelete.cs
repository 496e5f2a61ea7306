/*
 * Holds the reply to a give-bracelet request, an error code plus a long increment, and moves it to
 * and from ALProtocolBuf. PutUnzipBuf writes errCode and then addChm. makeFullPackage puts the
 * order bytes 201 and 4 in front of that payload, and makePackage writes the payload alone.
 * ReadUnzipBuf reads the fields back in the same order, and both readPackage overloads call it
 * with no end bound, so both fields are read.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    /// <summary>
    /// The values returned by getMainOrder and getSubOrder must match the header bytes that
    /// makeFullPackage writes (201, 4), or the packet would not match its own order bytes.
    /// </summary>
    public class GS2GC_201_004_RetGiveBracelete : _IALProtocolStructure
    {
        private int                      errCode;                       //  返回错误码
        private long                     addChm;                        //  CHM增量
        
        public GS2GC_201_004_RetGiveBracelete()
        {
          errCode = 0;
          addChm = 0;
        }
        
        public GS2GC_201_004_RetGiveBracelete(int _errCode,long _addChm)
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
           return 4;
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
       /// The payload is a fixed 12 bytes: 4 for errCode and 8 for addChm. makeFullPackage and
       /// makePackage allocate exactly this much, so this sum must change whenever PutUnzipBuf
       /// gains or loses a field.
       /// </summary>
       public int GetBufSize()
       {
           int len = 0;
           len += 4;//sizeof(int);
           len += 8;//sizeof(long);
           return len;
       }

       /// <summary>
       /// Adds the two order bytes, so a full packet is 12 + 2 = 14 bytes.
       /// </summary>
       public int GetFullPackBufSize()
       {
           return GetBufSize() + 2;
       }
        
       /// <summary>
       /// A positive _finalPos marks where this struct ends inside a larger buffer, and the cursor
       /// is checked against it before each field. A shorter payload therefore leaves the later
       /// fields at whatever they already hold. Example: the struct starts at 10 and _finalPos is
       /// 14; errCode is read, the cursor reaches 14, and addChm is skipped. A _finalPos of zero or
       /// below turns the checks off.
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
           _buf.put((Byte)4);
           PutUnzipBuf(_buf);
           return _buf.getBuf();
       }

       /// <summary>
       /// Writes the header and payload at the caller's current position instead of allocating a
       /// buffer. A null buffer is ignored and nothing is written.
       /// </summary>
       public void makeFullPackage(ALProtocolBuf _recBuf)
       {
           if (_recBuf == null)
           {
               return;
           }
           _recBuf.put((Byte)201);
           _recBuf.put((Byte)4);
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
        /// <summary>
        /// Each field is followed by ", ", including the last one, so the output looks like
        /// "{errCode:0, addChm:5, }".
        /// </summary>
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
