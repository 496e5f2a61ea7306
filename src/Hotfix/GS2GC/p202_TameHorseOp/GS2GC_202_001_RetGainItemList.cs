/*
 * Carries an error code and a list of gain-item entries between the protocol buffer and memory,
 * under main order 202 and sub order 1. GetBufSize sizes the body, PutUnzipBuf writes it and
 * ReadUnzipBuf reads it back in the same order: a 4-byte errCode, a 2-byte entry count, then for
 * each entry a 4-byte length followed by that entry's own bytes. makeFullPackage puts the two
 * order bytes in front, while makePackage and readPackage handle the body alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Hotfix.GS2GC.p202_TameHorseOp
{
    public class GS2GC_202_001_RetGainItemList : ALBasicProtocolPack._IALProtocolStructure
    {
        private int errCode;
        /// <summary>
        /// The two-argument constructor stores the caller's list object as given, so the caller and
        /// this instance share it. ReadUnzipBuf and addItemList append to it without clearing it
        /// first.
        /// </summary>
        private List<Hotfix.HotfixCommon.TameHorse_GainItemInfo> itemList;
        public GS2GC_202_001_RetGainItemList() { this.errCode = 0; this.itemList = new List<Hotfix.HotfixCommon.TameHorse_GainItemInfo>(); }
        public GS2GC_202_001_RetGainItemList(int _errCode, List<Hotfix.HotfixCommon.TameHorse_GainItemInfo> _itemList)
        {
            this.errCode = _errCode;
            this.itemList = _itemList;
        }
        public byte getMainOrder() { return 202; }
        public byte getSubOrder() { return 1; }
        public int getErrCode() { return this.errCode; }
        public void setErrCode(int _errCode) { this.errCode = _errCode; }
        public List<Hotfix.HotfixCommon.TameHorse_GainItemInfo> getItemList() { return this.itemList; }
        public void addItemList(Hotfix.HotfixCommon.TameHorse_GainItemInfo _itemList) { this.itemList.Add(_itemList); }
        public int GetBufSize()
        {
            int num = 0;
            num += 4;
            // Counts 2 bytes for the entry count plus a fixed 36 bytes per entry. With three
            // entries the body is 4 + 2 + 108 = 114 bytes, and GetFullPackBufSize gives 116.
            num += 2 +(this.itemList.Count * 36);
            return num;
        }
        public int GetFullPackBufSize()
        {
            int num = 0;
            num += this.GetBufSize();
            num += 2;
            return num;
        }
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            // A positive _finalPos bounds the read when this structure is nested; once the cursor
            // reaches it, the remaining fields keep their current values. readPackage passes -1,
            // which turns the check off.
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            this.errCode = _buf.getInt();
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            int _count = _buf.getShort();
            for (int _i = 0; _i < _count; _i++)
            {
                Hotfix.HotfixCommon.TameHorse_GainItemInfo tempItem = new Hotfix.HotfixCommon.TameHorse_GainItemInfo();
                int tempSize = 0;
                tempSize = _buf.getInt();
                int tempBufStart = _buf.getCurPos();
                tempItem.ReadUnzipBuf(_buf, tempBufStart + tempSize);
                // Jumps to the end of the entry's declared length whatever the entry consumed, so
                // the next entry starts at the right place.
                _buf.setPosition(tempBufStart + tempSize);
                this.itemList.Add(tempItem);
            }
        }
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putInt(this.errCode);
            _buf.putShort((short)this.itemList.Count);
            for (int _i = 0; _i < this.itemList.Count; _i++)
            {
                // The length prefix comes from the entry's GetBufSize. The reading side uses it to
                // find where the entry ends.
                _buf.putInt(this.itemList[_i].GetBufSize());
                this.itemList[_i].PutUnzipBuf(_buf);
            }
        }
        public byte[] makeFullPackage()
        {
            ALBasicProtocolPack.ALProtocolBuf tempBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(this.GetBufSize() + 2);
            tempBuf.put(getMainOrder());
            tempBuf.put(getSubOrder());
            this.PutUnzipBuf(tempBuf);
            return tempBuf.getBuf();
        }

        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
                return;
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            this.PutUnzipBuf(_recBuf);
        }
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf tempBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(this.GetBufSize());
            this.PutUnzipBuf(tempBuf);
            return tempBuf.getBuf();
        }
        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf tempBuf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
            ReadUnzipBuf(tempBuf, -1);
        }
        public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }
        public override string ToString()
        {
            StringBuilder tempStr = new StringBuilder();
            tempStr.Append("{");
            tempStr.Append("errCode").Append(":").Append(this.errCode.ToString()).Append(", ");
            // List<T>.ToString() prints the type name, not the entries.
            tempStr.Append("itemList").Append(":").Append(this.itemList.ToString()).Append(", ");
            tempStr.Append("}");
            return tempStr.ToString();
        }
    }
}
