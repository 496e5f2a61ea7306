/*
 * Carries the reply to a start-bracelet-making request: an error code and a long start time named
 * in milliseconds. On the wire this is a 4-byte int followed by an 8-byte long. PutUnzipBuf writes
 * them and ReadUnzipBuf reads them back in that order. makeFullPackage adds the order bytes 201
 * and 12 in front, makePackage omits them, and readPackage decodes with no end bound.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    /// <summary>
    /// The two order bytes written in makeFullPackage are the same numbers that getMainOrder and
    /// getSubOrder return, and the pairs must be changed together.
    /// </summary>
    public class GS2GC_201_012_RetStartMakeBracelet : _IALProtocolStructure
    {
        private int                      errCode;                       //  返回错误码
        private long                     startTimeMs;                   //  玩法开始的时间
        
        public GS2GC_201_012_RetStartMakeBracelet()
        {
          errCode = 0;
          startTimeMs = 0;
        }
        
        public GS2GC_201_012_RetStartMakeBracelet(int _errCode,long _startTimeMs)
        {
          errCode = _errCode;
          startTimeMs = _startTimeMs;
        }
        
        public byte getMainOrder()
        {
           return 201;
        }

        public byte getSubOrder()
        {
           return 12;
        }

        public int getErrCode()
        {
          return errCode;
        }
         
        public void setErrCode(int _errCode)
        {
          errCode = _errCode;
        }

        public long getStartTimeMs()
        {
          return startTimeMs;
        }
         
        public void setStartTimeMs(long _startTimeMs)
        {
          startTimeMs = _startTimeMs;
        }
        
       /// <summary>
       /// Always 12 bytes (int 4, long 8). Both allocating pack methods rely on this matching what
       /// PutUnzipBuf writes.
       /// </summary>
       public int GetBufSize()
       {
           int len = 0;
           len += 4;//sizeof(int);
           len += 8;//sizeof(long);
           return len;
       }

       /// <summary>
       /// Header of two order bytes plus the 12-byte payload, which gives 14.
       /// </summary>
       public int GetFullPackBufSize()
       {
           return GetBufSize() + 2;
       }
        
       /// <summary>
       /// A positive _finalPos ends decoding at that offset, field by field. Example: if the frame
       /// holds only 4 bytes, errCode is filled and startTimeMs keeps its previous value, which is
       /// 0 on a fresh instance. readPackage uses -1, so both fields must be present.
       /// </summary>
       public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
       {
           // 检查是否有errCode字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           errCode = _buf.getInt();

           // 检查是否有startTimeMs字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           startTimeMs = _buf.getLong();
       }

       public void PutUnzipBuf(ALProtocolBuf _buf)
       {
           _buf.putInt(errCode);
           _buf.putLong(startTimeMs);
       }

       public byte[] makeFullPackage()
       {
           ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
           _buf.put((Byte)201);
           _buf.put((Byte)12);
           PutUnzipBuf(_buf);
           return _buf.getBuf();
       }

       /// <summary>
       /// Appends to an existing buffer at its current position and does nothing when given null.
       /// </summary>
       public void makeFullPackage(ALProtocolBuf _recBuf)
       {
           if (_recBuf == null)
           {
               return;
           }
           _recBuf.put((Byte)201);
           _recBuf.put((Byte)12);
           PutUnzipBuf(_recBuf);
       }

       /// <summary>
       /// Produces the payload alone, without the order bytes 201 and 12.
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
            _builder.Append("startTimeMs").Append(":").Append(startTimeMs.ToString()).Append(", ");
            _builder.Append("}");
            return _builder.ToString();
        }
        #endregion
    }
}
