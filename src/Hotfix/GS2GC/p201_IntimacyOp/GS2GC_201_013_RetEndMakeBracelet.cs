/*
 * Carries the reply to an end-bracelet-making request: an error code followed by four long values
 * for grade, score, jewel count and extra score. PutUnzipBuf serialises them in that order as one
 * int and four longs, 36 bytes in all. ReadUnzipBuf decodes the same order and may stop early at a
 * positive end offset. makeFullPackage prefixes the order bytes 201 and 13, makePackage writes
 * only the fields, and both readPackage overloads decode with the bound disabled. Adding or
 * reordering a field means changing GetBufSize, PutUnzipBuf and ReadUnzipBuf together with the
 * peer's layout.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    /// <summary>
    /// The order pair 201/13 appears both in the getters and in the bytes written by the
    /// makeFullPackage overloads, and these must stay identical.
    /// </summary>
    public class GS2GC_201_013_RetEndMakeBracelet : _IALProtocolStructure
    {
        private int                      errCode;                       //  返回错误码
        private long                     gradeId;                       //  成绩 等级ID（100，200~500，600，10000
        private long                     score;                         //  成绩 玩法积分
        private long                     jewelCount;                    //  成绩 辅料总数
        private long                     extraScore;                    //  成绩 附加积分
        
        public GS2GC_201_013_RetEndMakeBracelet()
        {
          errCode = 0;
          gradeId = 0;
          score = 0;
          jewelCount = 0;
          extraScore = 0;
        }
        
        public GS2GC_201_013_RetEndMakeBracelet(int _errCode,long _gradeId,long _score,long _jewelCount,long _extraScore)
        {
          errCode = _errCode;
          gradeId = _gradeId;
          score = _score;
          jewelCount = _jewelCount;
          extraScore = _extraScore;
        }
        
        public byte getMainOrder()
        {
           return 201;
        }

        public byte getSubOrder()
        {
           return 13;
        }

        public int getErrCode()
        {
          return errCode;
        }
         
        public void setErrCode(int _errCode)
        {
          errCode = _errCode;
        }

        public long getGradeId()
        {
          return gradeId;
        }
         
        public void setGradeId(long _gradeId)
        {
          gradeId = _gradeId;
        }

        public long getScore()
        {
          return score;
        }
         
        public void setScore(long _score)
        {
          score = _score;
        }

        public long getJewelCount()
        {
          return jewelCount;
        }
         
        public void setJewelCount(long _jewelCount)
        {
          jewelCount = _jewelCount;
        }

        public long getExtraScore()
        {
          return extraScore;
        }
         
        public void setExtraScore(long _extraScore)
        {
          extraScore = _extraScore;
        }
        
       /// <summary>
       /// 4 + 4 × 8 = 36 bytes, a fixed size because every field is a fixed-width number. The
       /// allocating pack methods size their buffers from this.
       /// </summary>
       public int GetBufSize()
       {
           int len = 0;
           len += 4;//sizeof(int);
           len += 8;//sizeof(long);
           len += 8;//sizeof(long);
           len += 8;//sizeof(long);
           len += 8;//sizeof(long);
           return len;
       }

       /// <summary>
       /// With the two order bytes, a full packet is 38 bytes.
       /// </summary>
       public int GetFullPackBufSize()
       {
           return GetBufSize() + 2;
       }
        
       /// <summary>
       /// With a positive _finalPos, each field is read only while the cursor is still before that
       /// offset, so a shorter payload leaves the trailing values as they were. Example: the struct
       /// starts at 0 and _finalPos is 20; errCode (0 to 4) and gradeId (4 to 12) are read, and
       /// score (12 to 20) is also read because the cursor at 12 is still before 20. The cursor
       /// then reaches 20, so jewelCount and extraScore are skipped. A value of -1, as passed by
       /// readPackage, reads all five.
       /// </summary>
       public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
       {
           // 检查是否有errCode字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           errCode = _buf.getInt();

           // 检查是否有gradeId字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           gradeId = _buf.getLong();

           // 检查是否有score字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           score = _buf.getLong();

           // 检查是否有jewelCount字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           jewelCount = _buf.getLong();

           // 检查是否有extraScore字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           extraScore = _buf.getLong();
       }

       /// <summary>
       /// The write order here defines the wire layout, and ReadUnzipBuf must mirror it exactly.
       /// </summary>
       public void PutUnzipBuf(ALProtocolBuf _buf)
       {
           _buf.putInt(errCode);
           _buf.putLong(gradeId);
           _buf.putLong(score);
           _buf.putLong(jewelCount);
           _buf.putLong(extraScore);
       }

       public byte[] makeFullPackage()
       {
           ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
           _buf.put((Byte)201);
           _buf.put((Byte)13);
           PutUnzipBuf(_buf);
           return _buf.getBuf();
       }

       /// <summary>
       /// When the buffer is null the call returns without writing; otherwise the header and fields
       /// go in at its current position.
       /// </summary>
       public void makeFullPackage(ALProtocolBuf _recBuf)
       {
           if (_recBuf == null)
           {
               return;
           }
           _recBuf.put((Byte)201);
           _recBuf.put((Byte)13);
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
        /// Each value is followed by ", ", including the final one, before the closing brace.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder _builder = new System.Text.StringBuilder();
            _builder.Append("{");
            _builder.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
            _builder.Append("gradeId").Append(":").Append(gradeId.ToString()).Append(", ");
            _builder.Append("score").Append(":").Append(score.ToString()).Append(", ");
            _builder.Append("jewelCount").Append(":").Append(jewelCount.ToString()).Append(", ");
            _builder.Append("extraScore").Append(":").Append(extraScore.ToString()).Append(", ");
            _builder.Append("}");
            return _builder.ToString();
        }
        #endregion
    }
}
