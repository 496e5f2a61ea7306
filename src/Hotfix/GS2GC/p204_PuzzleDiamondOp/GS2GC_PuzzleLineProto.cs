/*
 * Defines the server-to-client replies and notifications of protocol group 204. Each class turns
 * its fields into bytes in an ALProtocolBuf and reads them back. GetBufSize adds up the byte
 * widths of the fields, PutUnzipBuf writes them in a fixed order, and ReadUnzipBuf reads them in
 * that same order. makeFullPackage puts the main order byte 204 and a per-class sub-order byte in
 * front of that payload so a receiver can tell which class to decode with. Nested structures are
 * preceded by a 4-byte length, which lets the reader bound them and then skip past them.
 */
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p204_PuzzleDiamondOp
{
    /// <summary>
    /// Reply with sub-order 102: an int error code followed by one Puzzle_OneRoleResult preceded by
    /// its length.
    /// </summary>
    public class GS2GC_204_102_RetRollOne : _IALProtocolStructure
    {
        private int errCode;
        /// <summary>
        /// The parameterless constructor sets this to a new object. GetBufSize, PutUnzipBuf and
        /// ReadUnzipBuf all dereference it, so it must not be null when any of them runs.
        /// </summary>
        private Hotfix.HotfixCommon.Puzzle_OneRoleResult result;

        /// <summary>
        /// Builds an empty message for readPackage to fill. ReadUnzipBuf decodes into the result
        /// object created here rather than replacing it.
        /// </summary>
        public GS2GC_204_102_RetRollOne()
        {
            this.errCode = 0;
            this.result = new Hotfix.HotfixCommon.Puzzle_OneRoleResult();
        }

        /// <summary>
        /// Stores the given result reference itself, so changes made later through that object
        /// appear in this message's encoding.
        /// </summary>
        public GS2GC_204_102_RetRollOne(int _errCode, Hotfix.HotfixCommon.Puzzle_OneRoleResult _result)
        {
            this.errCode = _errCode;
            this.result = _result;
        }

        /// <summary>
        /// makeFullPackage writes this byte and the sub-order byte ahead of the payload, and the
        /// pair identifies the message type.
        /// </summary>
        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 102;
        }

        public int getErrCode()
        {
            return this.errCode;
        }

        public void setErrCode(int _errCode)
        {
            this.errCode = _errCode;
        }

        public Hotfix.HotfixCommon.Puzzle_OneRoleResult getResult()
        {
            return this.result;
        }

        public void setResult(Hotfix.HotfixCommon.Puzzle_OneRoleResult _result)
        {
            this.result = _result;
        }

        /// <summary>
        /// Counts the payload only, without the two order bytes: 4 bytes of errCode, a 4-byte
        /// length prefix and the result's own size. For a result that reports 20 bytes this gives 4
        /// + 4 + 20 = 28.
        /// </summary>
        public int GetBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += (4 + this.result.GetBufSize());
            return size;
        }

        /// <summary>
        /// Adds 6 bytes on top of the same payload sum, so the 28-byte example gives 34.
        /// makeFullPackage does not call this; it sizes its buffer from GetBufSize() + 2.
        /// </summary>
        public int GetFullPackBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += (4 + this.result.GetBufSize());
            return size + 6;
        }

        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            // A _finalPos of zero or less means no end bound. Otherwise, once the cursor reaches
            // the bound the method returns and the remaining fields keep their current values, so
            // a shorter payload still decodes.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.errCode = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            // The result is preceded by its byte length. The position right after that length is
            // where the nested bytes begin.
            int l_result_len = _buf.getInt();
            int l_result_pos = _buf.getCurPos();
            // Passes an absolute end position (start + length), not a length, as the bound the
            // nested reader checks before each of its fields.
            this.result.ReadUnzipBuf(_buf, l_result_pos + l_result_len); 
            // Moves the cursor to the end of the nested block however many bytes the nested read
            // used, so whatever follows starts in the right place. For example, start 8 and length
            // 20 leave the cursor at 28.
            _buf.setPosition(l_result_pos + l_result_len);
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(this.errCode);
            // This prefix must equal the number of bytes the next call writes, because the reader
            // jumps by it. A different value would shift every later read.
            _buf.putInt(this.result.GetBufSize());
            this.result.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            // The two extra bytes hold the main and sub order, so a 28-byte payload yields a
            // 30-byte buffer.
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        /// <summary>
        /// Writes the order bytes and payload into a buffer the caller owns. A null buffer is
        /// ignored silently. This method does not check whether the buffer has room.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        /// <summary>
        /// Builds the payload without the two order bytes, for callers that send the message type
        /// separately.
        /// </summary>
        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        /// <summary>
        /// Decodes from the array's first byte, so the order bytes must already be removed. Passing
        /// -1 turns off the end bound, so every field is read.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        /// <summary>
        /// Builds a debug string such as {errCode:0, result:..., } with ", " after every field,
        /// including the last.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("errCode").Append(":").Append(this.errCode.ToString()).Append(", ");
            sb.Append("result").Append(":").Append(this.result.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reply with sub-order 103: an int error code, a 16-bit entry count, then that many
    /// Puzzle_OneRoleResult entries, each preceded by its length.
    /// </summary>
    public class GS2GC_204_103_RetRolTen : _IALProtocolStructure
    {
        private int errCode;
        /// <summary>
        /// The two-argument constructor keeps the caller's list reference. The parameterless one
        /// creates an empty list, which ReadUnzipBuf then adds to.
        /// </summary>
        private System.Collections.Generic.List<Hotfix.HotfixCommon.Puzzle_OneRoleResult> resultList;

        public GS2GC_204_103_RetRolTen()
        {
            this.errCode = 0;
            this.resultList = new System.Collections.Generic.List<Hotfix.HotfixCommon.Puzzle_OneRoleResult>();
        }

        public GS2GC_204_103_RetRolTen(int _errCode, System.Collections.Generic.List<Hotfix.HotfixCommon.Puzzle_OneRoleResult> _resultList)
        {
            this.errCode = _errCode;
            this.resultList = _resultList;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 103;
        }

        public int getErrCode()
        {
            return this.errCode;
        }

        public void setErrCode(int _errCode)
        {
            this.errCode = _errCode;
        }

        public System.Collections.Generic.List<Hotfix.HotfixCommon.Puzzle_OneRoleResult> getResultList()
        {
            return this.resultList;
        }

        /// <summary>
        /// Adds one result to the end of the list. The list from the constructor must not be null.
        /// </summary>
        public void addResultList(Hotfix.HotfixCommon.Puzzle_OneRoleResult _resultList)
        {
            this.resultList.Add(_resultList);
        }

        /// <summary>
        /// Adds 4 bytes for errCode, 2 for the count, then 4 + size for each entry. Ten entries of
        /// 20 bytes give 4 + 2 + 10 × 24 = 246, and an empty list gives 6.
        /// </summary>
        public int GetBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(short);
            for (int i_resultList = 0; i_resultList < this.resultList.Count; i_resultList++)
            {
                size += (4 + this.resultList[i_resultList].GetBufSize());
            }

            return size;
        }

        /// <summary>
        /// Adds 6 bytes to the same sum computed by GetBufSize, so the ten-entry example gives 252
        /// and an empty list gives 12.
        /// </summary>
        public int GetFullPackBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(short);
            for (int i_resultList = 0; i_resultList < this.resultList.Count; i_resultList++)
            {
                size += (4 + this.resultList[i_resultList].GetBufSize());
            }

            return size + 6;
        }

        /// <summary>
        /// Reads the error code, then the count, then each entry in turn. A bound that is reached
        /// after errCode leaves the list untouched.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.errCode = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            // The count is read as a 16-bit signed value. Zero or a negative number skips the loop
            // and leaves the list as it was.
            short resultList_count = _buf.getShort();
            // Each entry is read up to its own end position, and then the cursor is moved to that
            // end. An entry that reads fewer bytes than its prefix therefore still leaves the next
            // prefix in place.
            for (int j_resultList = 0; j_resultList < resultList_count; j_resultList++)
            {
                // A new object is created for each entry, so entries never share state.
                Hotfix.HotfixCommon.Puzzle_OneRoleResult new_resultList = new Hotfix.HotfixCommon.Puzzle_OneRoleResult(); 
                int l_resultList_len = _buf.getInt();
                int l_resultList_pos = _buf.getCurPos();
                new_resultList.ReadUnzipBuf(_buf, l_resultList_pos + l_resultList_len); 
                _buf.setPosition(l_resultList_pos + l_resultList_len);
                // Entries are added, not replaced. Decoding twice into the same instance leaves
                // both sets of results in the list.
                this.resultList.Add(new_resultList);
            }
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(this.errCode);
            // Writes the count as a 16-bit short to match getShort on the reading side. The cast
            // keeps only the low 16 bits of Count.
            _buf.putShort((short)this.resultList.Count);
            for (int i_resultList = 0; i_resultList < this.resultList.Count; i_resultList++)
            {
                // Computes each entry's size right before writing its bytes, and PutUnzipBuf must
                // then write exactly that many.
                _buf.putInt(this.resultList[i_resultList].GetBufSize());
                this.resultList[i_resultList].PutUnzipBuf(_buf);
            }
        }

        public byte[] makeFullPackage()
        {
            // For the 246-byte example this allocates 248 bytes: the two order bytes, then the
            // payload.
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        /// <summary>
        /// Decodes into the current instance with no end bound. Entries read here are added after
        /// any already in the list.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("errCode").Append(":").Append(this.errCode.ToString()).Append(", ");
            sb.Append("resultList").Append(":").Append(this.resultList.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reply with sub-order 104 that carries only an int error code.
    /// </summary>
    public class GS2GC_204_104_RetSelectBuffChoices : _IALProtocolStructure
    {
        /// <summary>
        /// Starts at 0 from the parameterless constructor and is overwritten only when ReadUnzipBuf
        /// actually reads.
        /// </summary>
        private int errCode;

        public GS2GC_204_104_RetSelectBuffChoices()
        {
            this.errCode = 0;
        }

        public GS2GC_204_104_RetSelectBuffChoices(int _errCode)
        {
            this.errCode = _errCode;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 104;
        }

        public int getErrCode()
        {
            return this.errCode;
        }

        public void setErrCode(int _errCode)
        {
            this.errCode = _errCode;
        }

        /// <summary>
        /// The payload is a single 4-byte int, so makePackage returns 4 bytes and makeFullPackage
        /// returns 6.
        /// </summary>
        public int GetBufSize()
        {
            int size = 0;
            size += sizeof(int);
            return size;
        }

        public int GetFullPackBufSize()
        {
            int size = 0;
            size += sizeof(int);
            return size + 6;
        }

        /// <summary>
        /// If the bound is already at or before the cursor, nothing is read and errCode keeps its
        /// earlier value.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.errCode = _buf.getInt();
        }

        /// <summary>
        /// The whole payload is one int, so the reader and writer only need to agree on its width.
        /// </summary>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(this.errCode);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("errCode").Append(":").Append(this.errCode.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reply with sub-order 105: an int error code, then a 64-bit lineId.
    /// </summary>
    public class GS2GC_204_105_RetTakeLineBox : _IALProtocolStructure
    {
        private int errCode;
        /// <summary>
        /// Defaults to 0. It keeps that value if a bounded read stops after errCode.
        /// </summary>
        private long lineId;

        public GS2GC_204_105_RetTakeLineBox()
        {
            this.errCode = 0;
            this.lineId = 0;
        }

        public GS2GC_204_105_RetTakeLineBox(int _errCode, long _lineId)
        {
            this.errCode = _errCode;
            this.lineId = _lineId;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 105;
        }

        public int getErrCode()
        {
            return this.errCode;
        }

        public void setErrCode(int _errCode)
        {
            this.errCode = _errCode;
        }

        public long getLineId()
        {
            return this.lineId;
        }

        public void setLineId(long _lineId)
        {
            this.lineId = _lineId;
        }

        /// <summary>
        /// 4 bytes for the int and 8 for the long make 12. makeFullPackage allocates 14 from this.
        /// </summary>
        public int GetBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(long);
            return size;
        }

        /// <summary>
        /// Adds 6 to the same 12 bytes, giving 18.
        /// </summary>
        public int GetFullPackBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(long);
            return size + 6;
        }

        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.errCode = _buf.getInt();

            // A payload that ends right after errCode leaves lineId at 0 on a new instance, or at
            // its old value on a reused one.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.lineId = _buf.getLong();
        }

        /// <summary>
        /// The write order, int then long, defines this message's layout, and ReadUnzipBuf follows
        /// it.
        /// </summary>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(this.errCode);
            // putLong writes 8 bytes, matching the sizeof(long) counted in GetBufSize.
            _buf.putLong(this.lineId);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("errCode").Append(":").Append(this.errCode.ToString()).Append(", ");
            sb.Append("lineId").Append(":").Append(this.lineId.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reply with sub-order 106. Unlike the replies around it, it puts instanceId first and errCode
    /// second.
    /// </summary>
    public class GS2GC_204_106_RetSendTreasureHelp : _IALProtocolStructure
    {
        /// <summary>
        /// This field is 64 bits wide and is the first one written, so a bound reached after it
        /// leaves errCode unchanged.
        /// </summary>
        private long instanceId;
        private int errCode;

        public GS2GC_204_106_RetSendTreasureHelp()
        {
            this.instanceId = 0;
            this.errCode = 0;
        }

        public GS2GC_204_106_RetSendTreasureHelp(long _instanceId, int _errCode)
        {
            this.instanceId = _instanceId;
            this.errCode = _errCode;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 106;
        }

        public long getInstanceId()
        {
            return this.instanceId;
        }

        public void setInstanceId(long _instanceId)
        {
            this.instanceId = _instanceId;
        }

        public int getErrCode()
        {
            return this.errCode;
        }

        public void setErrCode(int _errCode)
        {
            this.errCode = _errCode;
        }

        /// <summary>
        /// 8 + 4 = 12 bytes. The total matches the errCode-first messages even though the field
        /// order differs.
        /// </summary>
        public int GetBufSize()
        {
            int size = 0;
            size += sizeof(long);
            size += sizeof(int);
            return size;
        }

        public int GetFullPackBufSize()
        {
            int size = 0;
            size += sizeof(long);
            size += sizeof(int);
            return size + 6;
        }

        /// <summary>
        /// Reads the long first and then the int, the same order PutUnzipBuf writes. Swapping
        /// either side would put bytes into the wrong field.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.instanceId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.errCode = _buf.getInt();
        }

        /// <summary>
        /// The long is written before the int. A receiver that expects errCode first would read the
        /// wrong bytes here.
        /// </summary>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(this.instanceId);
            _buf.putInt(this.errCode);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("instanceId").Append(":").Append(this.instanceId.ToString()).Append(", ");
            sb.Append("errCode").Append(":").Append(this.errCode.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reply with sub-order 107: an int error code followed by a 64-bit instanceId.
    /// </summary>
    public class GS2GC_204_107_RetTakeTreasureBox : _IALProtocolStructure
    {
        private int errCode;
        private long instanceId;

        public GS2GC_204_107_RetTakeTreasureBox()
        {
            this.errCode = 0;
            this.instanceId = 0;
        }

        public GS2GC_204_107_RetTakeTreasureBox(int _errCode, long _instanceId)
        {
            this.errCode = _errCode;
            this.instanceId = _instanceId;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 107;
        }

        public int getErrCode()
        {
            return this.errCode;
        }

        public void setErrCode(int _errCode)
        {
            this.errCode = _errCode;
        }

        public long getInstanceId()
        {
            return this.instanceId;
        }

        public void setInstanceId(long _instanceId)
        {
            this.instanceId = _instanceId;
        }

        /// <summary>
        /// 4 + 8 = 12 bytes of payload, so makeFullPackage produces 14 bytes.
        /// </summary>
        public int GetBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(long);
            return size;
        }

        public int GetFullPackBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(long);
            return size + 6;
        }

        /// <summary>
        /// Mirrors PutUnzipBuf, reading the 4-byte int and then the 8-byte long. Each read is
        /// preceded by the same end-bound check.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.errCode = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            // Reached only when there is no bound or the cursor is still before it.
            this.instanceId = _buf.getLong();
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(this.errCode);
            _buf.putLong(this.instanceId);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("errCode").Append(":").Append(this.errCode.ToString()).Append(", ");
            sb.Append("instanceId").Append(":").Append(this.instanceId.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reply with sub-order 110: an int error code and a boolean flag sent as one byte.
    /// </summary>
    public class GS2GC_204_110_RetEnterPuzzle : _IALProtocolStructure
    {
        private int errCode;
        /// <summary>
        /// Defaults to false. It stays false if a bounded read ends after errCode.
        /// </summary>
        private bool isFirst;

        public GS2GC_204_110_RetEnterPuzzle()
        {
            this.errCode = 0;
            this.isFirst = false;
        }

        public GS2GC_204_110_RetEnterPuzzle(int _errCode, bool _isFirst)
        {
            this.errCode = _errCode;
            this.isFirst = _isFirst;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 110;
        }

        public int getErrCode()
        {
            return this.errCode;
        }

        public void setErrCode(int _errCode)
        {
            this.errCode = _errCode;
        }

        public bool getIsFirst()
        {
            return this.isFirst;
        }

        public void setIsFirst(bool _isFirst)
        {
            this.isFirst = _isFirst;
        }

        /// <summary>
        /// The bool takes one byte, so the payload is 4 + 1 = 5 bytes and makeFullPackage returns
        /// 7.
        /// </summary>
        public int GetBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(byte);
            return size;
        }

        /// <summary>
        /// This class adds 2 rather than 6, so it returns 7, the same length makeFullPackage
        /// produces.
        /// </summary>
        public int GetFullPackBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(byte);
            return size + 2;
        }

        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.errCode = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            // Any nonzero byte decodes as true. Only 0 gives false.
            this.isFirst = _buf.get() != 0;
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(this.errCode);
            // Always writes exactly 1 or 0, which decodes back to the same bool.
            _buf.put(this.isFirst ? (byte)1 : (byte)0);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("errCode").Append(":").Append(this.errCode.ToString()).Append(", ");
            sb.Append("isFirst").Append(":").Append(this.isFirst.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reply with sub-order 112: an int error code followed by a 64-bit mapId.
    /// </summary>
    public class GS2GC_204_112_RetTakeMapCleanReward : _IALProtocolStructure
    {
        private int errCode;
        private long mapId;

        public GS2GC_204_112_RetTakeMapCleanReward()
        {
            this.errCode = 0;
            this.mapId = 0;
        }

        public GS2GC_204_112_RetTakeMapCleanReward(int _errCode, long _mapId)
        {
            this.errCode = _errCode;
            this.mapId = _mapId;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 112;
        }

        public int getErrCode()
        {
            return this.errCode;
        }

        public void setErrCode(int _errCode)
        {
            this.errCode = _errCode;
        }

        public long getMapId()
        {
            return this.mapId;
        }

        public void setMapId(long _mapId)
        {
            this.mapId = _mapId;
        }

        /// <summary>
        /// 4 + 8 = 12 bytes of payload.
        /// </summary>
        public int GetBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(long);
            return size;
        }

        /// <summary>
        /// Adds 2, giving 14, which equals the buffer makeFullPackage allocates for this message.
        /// </summary>
        public int GetFullPackBufSize()
        {
            int size = 0;
            size += sizeof(int);
            size += sizeof(long);
            return size + 2;
        }

        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.errCode = _buf.getInt();

            // A payload that stops after errCode leaves mapId at its earlier value.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            this.mapId = _buf.getLong();
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putInt(this.errCode);
            _buf.putLong(this.mapId);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("errCode").Append(":").Append(this.errCode.ToString()).Append(", ");
            sb.Append("mapId").Append(":").Append(this.mapId.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Notification with sub-order 152 that carries one Common_PuzzleCube, preceded by its length.
    /// </summary>
    public class GS2GC_204_152_OnRevealCube : _IALProtocolStructure
    {
        /// <summary>
        /// The parameterless constructor sets this to a new object, and ReadUnzipBuf decodes into
        /// that same object.
        /// </summary>
        private Hotfix.HotfixCommon.Common_PuzzleCube cubeInfo;

        public GS2GC_204_152_OnRevealCube()
        {
            this.cubeInfo = new Hotfix.HotfixCommon.Common_PuzzleCube();
        }

        public GS2GC_204_152_OnRevealCube(Hotfix.HotfixCommon.Common_PuzzleCube _cubeInfo)
        {
            this.cubeInfo = _cubeInfo;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 152;
        }

        public Hotfix.HotfixCommon.Common_PuzzleCube getCubeInfo()
        {
            return this.cubeInfo;
        }

        public void setCubeInfo(Hotfix.HotfixCommon.Common_PuzzleCube _cubeInfo)
        {
            this.cubeInfo = _cubeInfo;
        }

        /// <summary>
        /// Returns the constant 16 without asking cubeInfo for its size. makePackage allocates 16
        /// bytes and makeFullPackage 18 from it.
        /// </summary>
        public int GetBufSize()
        {
            return 16;
        }

        /// <summary>
        /// The constant 18 is the 16 from GetBufSize plus the two order bytes.
        /// </summary>
        public int GetFullPackBufSize()
        {
            return 18;
        }

        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            // There is no scalar field first: the first four bytes of the payload are the cube's
            // length prefix.
            int l_cubeInfo_len = _buf.getInt();
            int l_cubeInfo_pos = _buf.getCurPos();
            this.cubeInfo.ReadUnzipBuf(_buf, l_cubeInfo_pos + l_cubeInfo_len); 
            // Moves the cursor past the cube's whole block, however much of it the cube's own
            // reader used.
            _buf.setPosition(l_cubeInfo_pos + l_cubeInfo_len);
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The prefix is taken from cubeInfo.GetBufSize, not from this class's constant 16, and
            // it is what the reader uses to find the block's end.
            _buf.putInt(this.cubeInfo.GetBufSize());
            this.cubeInfo.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("cubeInfo").Append(":").Append(this.cubeInfo.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Notification with sub-order 153 that carries one Puzzle_Buff, preceded by its length.
    /// </summary>
    public class GS2GC_204_153_OnGainBuff : _IALProtocolStructure
    {
        /// <summary>
        /// It must not be null, because the size, write and read methods all call into it.
        /// </summary>
        private Hotfix.HotfixCommon.Puzzle_Buff buff;

        public GS2GC_204_153_OnGainBuff()
        {
            this.buff = new Hotfix.HotfixCommon.Puzzle_Buff();
        }

        public GS2GC_204_153_OnGainBuff(Hotfix.HotfixCommon.Puzzle_Buff _buff)
        {
            this.buff = _buff;
        }

        public byte getMainOrder()
        {
            return 204;
        }

        public byte getSubOrder()
        {
            return 153;
        }

        public Hotfix.HotfixCommon.Puzzle_Buff getBuff()
        {
            return this.buff;
        }

        public void setBuff(Hotfix.HotfixCommon.Puzzle_Buff _buff)
        {
            this.buff = _buff;
        }

        /// <summary>
        /// The size is the 4-byte prefix plus the buff's own size, so a buff that reports 12 bytes
        /// gives 16.
        /// </summary>
        public int GetBufSize()
        {
            int size = 0;
            size += (4 + this.buff.GetBufSize());
            return size;
        }

        /// <summary>
        /// Adds 2, so the 12-byte buff example gives 18, the same length makeFullPackage produces.
        /// </summary>
        public int GetFullPackBufSize()
        {
            int size = 0;
            size += (4 + this.buff.GetBufSize());
            return size + 2;
        }

        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            // The length prefix sets how far the nested read may go and where the cursor lands
            // afterwards.
            int l_buff_len = _buf.getInt();
            int l_buff_pos = _buf.getCurPos();
            // The absolute end position, start + length, bounds the buff's own field reads.
            this.buff.ReadUnzipBuf(_buf, l_buff_pos + l_buff_len); 
            // Moves the cursor to the end of the buff's block, so anything the nested reader did
            // not consume is skipped.
            _buf.setPosition(l_buff_pos + l_buff_len);
        }

        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            // The prefix written here must match the number of bytes the buff writes next, because
            // the reader skips exactly that many.
            _buf.putInt(this.buff.GetBufSize());
            this.buff.PutUnzipBuf(_buf);
        }

        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(this.getMainOrder());
            buf.put(this.getSubOrder());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }
            _recBuf.put(this.getMainOrder());
            _recBuf.put(this.getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            this.PutUnzipBuf(buf);
            return buf.getBuf();
        }

        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            this.ReadUnzipBuf(buf, -1);
        }

        public void readPackage(ALProtocolBuf _buf)
        {
            this.ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            sb.Append("buff").Append(":").Append(this.buff.ToString()).Append(", ");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
