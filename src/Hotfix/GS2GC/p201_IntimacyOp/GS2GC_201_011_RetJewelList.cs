/*
 * Carries the reply listing the jewels to show: an error code, an orientation flag, an
 * Intimacy_nextShowJewel list and a flag about the next jewel. Unlike the make-bracelet reply, the
 * list sits between the scalars, so nextIsSpecial comes after the variable-length block on the
 * wire. PutUnzipBuf and ReadUnzipBuf must keep the order int, bool, count, framed items, bool.
 * makeFullPackage adds the order bytes 201 and 11; makePackage and readPackage work on the bare
 * payload.
 */
using System;
using System.Collections.Generic;
using ALBasicProtocolPack;
using Hotfix.HotfixCommon;

namespace Hotfix.GS2GC.p201_IntimacyOp
{
    public class GS2GC_201_011_RetJewelList : _IALProtocolStructure
    {
        private int                               errCode;                           //  返回错误码
        private bool                              isPositive;                        //  是否为正位
        /// <summary>
        /// Created empty by the default constructor. The four-argument constructor stores the
        /// caller's reference, and a null there makes size, write and ToString calls throw.
        /// </summary>
        private List<Intimacy_nextShowJewel> showJewelList;                     //  脑海珠子列表
        private bool                              nextIsSpecial;                     //  下个珠子是否有特殊珠子 默认不带入，默认false
        
        public GS2GC_201_011_RetJewelList()
        {
          errCode = 0;
          isPositive = false;
          showJewelList = new List<Intimacy_nextShowJewel>();
          nextIsSpecial = false;
        }
        
        public GS2GC_201_011_RetJewelList(int _errCode,bool _isPositive,List<Intimacy_nextShowJewel> _showJewelList,bool _nextIsSpecial)
        {
          errCode = _errCode;
          isPositive = _isPositive;
          showJewelList = _showJewelList;
          nextIsSpecial = _nextIsSpecial;
        }
        
        public byte getMainOrder()
        {
           return 201;
        }

        public byte getSubOrder()
        {
           return 11;
        }

        public int getErrCode()
        {
          return errCode;
        }
         
        public void setErrCode(int _errCode)
        {
          errCode = _errCode;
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
        /// Appends to the stored list. No method here ever clears it, so ReadUnzipBuf also adds on
        /// top of existing entries.
        /// </summary>
        public void addShowJewelList(Intimacy_nextShowJewel _showJewelList)
        {
           showJewelList.Add(_showJewelList);
        }

        public bool getNextIsSpecial()
        {
          return nextIsSpecial;
        }
         
        public void setNextIsSpecial(bool _nextIsSpecial)
        {
          nextIsSpecial = _nextIsSpecial;
        }

       /// <summary>
       /// Fixed bytes total 8 (int 4, two bools 2, count 2), and each entry adds 28. Three entries
       /// give 8 + 84 = 92, or 94 with the header.
       /// </summary>
       public int GetBufSize()
       {
           int len = 0;
           len += 4;//sizeof(int);
           len += 1;//sizeof(bool);
           len += 2;// (list.size)
           // The allocation holds only if every entry writes exactly 28 bytes, its 4-byte length
           // plus its own payload.
           len += showJewelList.Count * 28; // 每项含 int 长度前缀
           len += 1;//sizeof(bool);
           return len;
       }

       public int GetFullPackBufSize()
       {
           return GetBufSize() + 2;
       }
        
       /// <summary>
       /// With a positive _finalPos, a field is read only while the cursor is before that offset;
       /// readPackage passes -1, so every field is read. The check before nextIsSpecial runs after
       /// the whole list, so a frame that ends right after the list leaves nextIsSpecial unchanged.
       /// </summary>
       public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
       {
           // 检查是否有errCode字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           errCode = _buf.getInt();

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
           // A size of zero or less skips the loop. Decoded entries are appended, not substituted,
           // so reuse an instance only after emptying its list.
           short showJewelListSize = _buf.getShort();
           for (int i = 0; i < showJewelListSize; ++i)
           {
               Intimacy_nextShowJewel showJewelListTmpVal = new Intimacy_nextShowJewel();
               // The 4-byte length bounds the entry's reader, and setPosition then jumps to the
               // end of the frame whatever the entry consumed. Example: cursor 20 and length 24
               // means the entry reads within 20 to 44, and reading continues at 44.
               int _maxSize = _buf.getInt();
               int _curPos = _buf.getCurPos();
               showJewelListTmpVal.ReadUnzipBuf(_buf, _curPos + _maxSize);
               _buf.setPosition(_curPos + _maxSize);
               showJewelList.Add(showJewelListTmpVal);
           }

           // 检查是否有nextIsSpecial字段
           if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) 
           {
               return;
           }
           nextIsSpecial = _buf.get() != 0;
       }

       public void PutUnzipBuf(ALProtocolBuf _buf)
       {
           _buf.putInt(errCode);
           _buf.put(isPositive ? (byte)1 : (byte)0);
           // The count goes out as a short, matching getShort on the read side. The per-entry
           // prefix comes from the entry's own GetBufSize, which the reader uses as the frame end.
           _buf.putShort((short)showJewelList.Count);
           for (int i = 0; i < showJewelList.Count; ++i)
           {
               _buf.putInt(showJewelList[i].GetBufSize());
               showJewelList[i].PutUnzipBuf(_buf);
           }
           // nextIsSpecial must stay after the list here because ReadUnzipBuf reads it last.
           _buf.put(nextIsSpecial ? (byte)1 : (byte)0);
       }

       public byte[] makeFullPackage()
       {
           ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
           _buf.put((Byte)201);
           _buf.put((Byte)11);
           PutUnzipBuf(_buf);
           return _buf.getBuf();
       }

       /// <summary>
       /// A null buffer returns without output. Otherwise the header and payload are appended at
       /// the buffer's current cursor.
       /// </summary>
       public void makeFullPackage(ALProtocolBuf _recBuf)
       {
           if (_recBuf == null)
           {
               return;
           }
           _recBuf.put((Byte)201);
           _recBuf.put((Byte)11);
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
        /// Entries print with a trailing ", " before the closing brace. The list shows as
        /// List&lt;T&gt;.ToString(), which in .NET is the type name.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder _builder = new System.Text.StringBuilder();
            _builder.Append("{");
            _builder.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
            _builder.Append("isPositive").Append(":").Append(isPositive.ToString()).Append(", ");
            _builder.Append("showJewelList").Append(":").Append(showJewelList.ToString()).Append(", ");
            _builder.Append("nextIsSpecial").Append(":").Append(nextIsSpecial.ToString()).Append(", ");
            _builder.Append("}");
            return _builder.ToString();
        }
        #endregion
    }
}
