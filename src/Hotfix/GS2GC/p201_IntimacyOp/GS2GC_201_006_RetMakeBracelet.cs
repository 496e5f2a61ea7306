/*
 * Carries the result of one bracelet-making step: an error code, a completion flag, grade and
 * score values, flags about the next jewel, and a list of Intimacy_nextShowJewel entries.
 * PutUnzipBuf writes the nine scalar fields in declaration order, then a 2-byte count, then for
 * each list item a 4-byte length followed by that item's own bytes. ReadUnzipBuf consumes the same
 * sequence and stops early at a positive end bound. makeFullPackage prepends the order bytes 201
 * and 6, and makePackage writes only the payload. Field order is the wire contract shared with the
 * other side, so reordering or inserting fields must happen on both ends.
 */
using System;
using System.Collections.Generic;
using ALBasicProtocolPack;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    public class GS2GC_201_006_RetMakeBracelet : _IALProtocolStructure
    {
        private int                               errCode;                           //  返回错误码
        private bool                              isFinish;                          //  是否完成
        private long                              gradeId;                           //  成绩 等级ID（100，200~500，600，10000
        private long                              score;                             //  成绩 玩法积分
        private long                              jewelCount;                        //  成绩 辅料总数量
        private long                              extraScore;                        //  成绩 附加积分
        private bool                              nextIsSpecial;                     //  下个珠子是否有特殊珠子 默认不带入，默认false
        private long                              freeJewelId;                       //  额外附加珠子 默认不带入，默认0
        private bool                              isPositive;                        //  是否为正位
        /// <summary>
        /// Starts as an empty list in the default constructor. The full constructor keeps the
        /// caller's list reference, so later additions change that same list.
        /// </summary>
        private List<Intimacy_nextShowJewel> showJewelList;                     //  脑海珠子列表
        
        public GS2GC_201_006_RetMakeBracelet()
        {
          errCode = 0;
          isFinish = false;
          gradeId = 0;
          score = 0;
          jewelCount = 0;
          extraScore = 0;
          nextIsSpecial = false;
          freeJewelId = 0;
          isPositive = false;
          showJewelList = new List<Intimacy_nextShowJewel>();
        }
        
        /// <summary>
        /// _showJewelList is stored as given. If it is null, GetBufSize, PutUnzipBuf and ToString
        /// throw a NullReferenceException when they reach the list.
        /// </summary>
        public GS2GC_201_006_RetMakeBracelet(int _errCode,bool _isFinish,long _gradeId,long _score,long _jewelCount,long _extraScore,bool _nextIsSpecial,long _freeJewelId,bool _isPositive,List<Intimacy_nextShowJewel> _showJewelList)
        {
          errCode = _errCode;
          isFinish = _isFinish;
          gradeId = _gradeId;
          score = _score;
          jewelCount = _jewelCount;
          extraScore = _extraScore;
          nextIsSpecial = _nextIsSpecial;
          freeJewelId = _freeJewelId;
          isPositive = _isPositive;
          showJewelList = _showJewelList;
        }
        
        public byte getMainOrder()
        {
           return 201;
        }

        public byte getSubOrder()
        {
           return 6;
        }

        public int getErrCode()
        {
          return errCode;
        }
         
        public void setErrCode(int _errCode)
        {
          errCode = _errCode;
        }

        public bool getIsFinish()
        {
          return isFinish;
        }
         
        public void setIsFinish(bool _isFinish)
        {
          isFinish = _isFinish;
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

        public bool getNextIsSpecial()
        {
          return nextIsSpecial;
        }
         
        public void setNextIsSpecial(bool _nextIsSpecial)
        {
          nextIsSpecial = _nextIsSpecial;
        }

        public long getFreeJewelId()
        {
          return freeJewelId;
        }
         
        public void setFreeJewelId(long _freeJewelId)
        {
          freeJewelId = _freeJewelId;
        }

        public bool getIsPositive()
        {
          return isPositive;
        }
         
        public void setIsPositive(bool _isPositive)
        {
          isPositive = _isPositive;
        }

        public List<Intimacy_nextShowJewel> getShowJewelList()
        {
           return showJewelList;
        }
        
        /// <summary>
        /// Appends one entry. Nothing here clears the list, and ReadUnzipBuf also appends, so
        /// entries from repeated reads or adds build up.
        /// </summary>
        public void addShowJewelList(Intimacy_nextShowJewel _showJewelList)
        {
           showJewelList.Add(_showJewelList);
        }

       /// <summary>
       /// The fixed part totals 49 bytes: int 4, three bools 3, five longs 40, and the count 2.
       /// With two list entries the result is 49 + 2 × 28 = 105, or 107 with the header.
       /// </summary>
       public int GetBufSize()
       {
           int len = 0;
           len += 4;//sizeof(int);
           len += 1;//sizeof(bool);
           len += 8;//sizeof(long);
           len += 8;//sizeof(long);
           len += 8;//sizeof(long);
           len += 8;//sizeof(long);
           len += 1;//sizeof(bool);
           len += 8;//sizeof(long);
           len += 1;//sizeof(bool);
           len += 2;// (list.size)
           // The flat 28 is correct only while 4 plus each item's GetBufSize equals 28, because
           // PutUnzipBuf writes exactly that much per item into a buffer allocated from this
           // total.
           len += showJewelList.Count * 28; // 每项含 int 长度前缀
           return len;
       }

       public int GetFullPackBufSize()
       {
           return GetBufSize() + 2;
       }
        
       /// <summary>
       /// A positive _finalPos bounds the read: before each field the cursor is compared with it,
       /// and the method returns once it is reached, so omitted trailing fields keep their prior
       /// values. readPackage passes -1, which disables every check.
       /// </summary>
       public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
       {
           // 检查是否有errCode字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           errCode = _buf.getInt();

           // 检查是否有isFinish字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           // A bool takes one byte. Any nonzero byte reads as true, while PutUnzipBuf writes only
           // 1 or 0.
           isFinish = _buf.get() != 0;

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

           // 检查是否有nextIsSpecial字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           nextIsSpecial = _buf.get() != 0;

           // 检查是否有freeJewelId字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           freeJewelId = _buf.getLong();

           // 检查是否有isPositive字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           isPositive = _buf.get() != 0;

           // 检查是否有showJewelList字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           // The count is a signed short; zero or a negative value runs the loop no times. Only
           // the count is checked against _finalPos; once reading starts, every announced item is
           // read.
           short showJewelListSize = _buf.getShort();
           for (int i = 0; i < showJewelListSize; ++i)
           {
               Intimacy_nextShowJewel showJewelListTmpVal = new Intimacy_nextShowJewel();
               // Each item is framed by its length. The item's reader is bounded to that frame,
               // and setPosition then jumps to the frame end, so bytes the item does not consume
               // are skipped and the next item stays aligned. Example: cursor at 100 with _maxSize
               // 24 gives a bound of 124, and reading resumes at 124.
               int _maxSize = _buf.getInt();
               int _curPos = _buf.getCurPos();
               showJewelListTmpVal.ReadUnzipBuf(_buf, _curPos + _maxSize);
               _buf.setPosition(_curPos + _maxSize);
               showJewelList.Add(showJewelListTmpVal);
           }
       }

       public void PutUnzipBuf(ALProtocolBuf _buf)
       {
           _buf.putInt(errCode);
           _buf.put(isFinish ? (byte)1 : (byte)0);
           _buf.putLong(gradeId);
           _buf.putLong(score);
           _buf.putLong(jewelCount);
           _buf.putLong(extraScore);
           _buf.put(nextIsSpecial ? (byte)1 : (byte)0);
           _buf.putLong(freeJewelId);
           _buf.put(isPositive ? (byte)1 : (byte)0);
           // The count is written as a short so that it matches the getShort in ReadUnzipBuf.
           _buf.putShort((short)showJewelList.Count);
           for (int i = 0; i < showJewelList.Count; ++i)
           {
               // The reader uses this length to find where the item ends, so it must equal the
               // number of bytes the item's PutUnzipBuf writes.
               _buf.putInt(showJewelList[i].GetBufSize());
               showJewelList[i].PutUnzipBuf(_buf);
           }
       }

       public byte[] makeFullPackage()
       {
           ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
           _buf.put((Byte)201);
           _buf.put((Byte)6);
           PutUnzipBuf(_buf);
           return _buf.getBuf();
       }

       /// <summary>
       /// Writes into the caller's buffer at its current position; a null buffer makes this return
       /// without writing anything.
       /// </summary>
       public void makeFullPackage(ALProtocolBuf _recBuf)
       {
           if (_recBuf == null)
           {
               return;
           }
           _recBuf.put((Byte)201);
           _recBuf.put((Byte)6);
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
        /// Each field is followed by ", ", including the last one. The list part uses
        /// List&lt;T&gt;.ToString(), which in .NET gives the type name rather than the entries.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder _builder = new System.Text.StringBuilder();
            _builder.Append("{");
            _builder.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
            _builder.Append("isFinish").Append(":").Append(isFinish.ToString()).Append(", ");
            _builder.Append("gradeId").Append(":").Append(gradeId.ToString()).Append(", ");
            _builder.Append("score").Append(":").Append(score.ToString()).Append(", ");
            _builder.Append("jewelCount").Append(":").Append(jewelCount.ToString()).Append(", ");
            _builder.Append("extraScore").Append(":").Append(extraScore.ToString()).Append(", ");
            _builder.Append("nextIsSpecial").Append(":").Append(nextIsSpecial.ToString()).Append(", ");
            _builder.Append("freeJewelId").Append(":").Append(freeJewelId.ToString()).Append(", ");
            _builder.Append("isPositive").Append(":").Append(isPositive.ToString()).Append(", ");
            _builder.Append("showJewelList").Append(":").Append(showJewelList.ToString()).Append(", ");
            _builder.Append("}");
            return _builder.ToString();
        }
        #endregion
    }
}
