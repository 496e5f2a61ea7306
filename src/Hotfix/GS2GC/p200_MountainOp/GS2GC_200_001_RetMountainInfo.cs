/*
 * Carries one message, identified by the order bytes 200 and 1, and converts it to and from an
 * ALProtocolBuf: an id, two lists of nested records and three trailing numbers. PutUnzipBuf writes
 * the fields in a fixed order, and ReadUnzipBuf reads them back in that same order, so the two
 * must always change together. GetBufSize predicts the byte count that the make methods allocate
 * before they call PutUnzipBuf. makeFullPackage puts the two order bytes in front of the body,
 * while makePackage writes the body alone. Reading fills the existing fields and appends to the
 * existing lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;

namespace Hotfix.GS2GC.p200_MountainOp
{
    public class GS2GC_200_001_RetMountainInfo : ALBasicProtocolPack._IALProtocolStructure
    {
        private long activityId;
        /// <summary>
        /// Each item in these lists goes on the wire behind a 4-byte length, which lets the reader
        /// skip any bytes an item leaves unread.
        /// </summary>
        private List<Mount_PoleSection> poleSections;
        private List<Mount_Pole> poles;
        private int curGiftCount;
        private int curFaith;
        private long curHeroId;

        public GS2GC_200_001_RetMountainInfo()
        {
            activityId = 0;
            poleSections = new List<Mount_PoleSection>();
            poles = new List<Mount_Pole>();
            curGiftCount = 0;
            curFaith = 0;
            curHeroId = 0;
        }

        /// <summary>
        /// The lists are stored as given, not copied, so later changes through either reference
        /// show up in what is written. A null list makes GetBufSize and PutUnzipBuf throw when they
        /// read Count.
        /// </summary>
        public GS2GC_200_001_RetMountainInfo(long _activityId, List<Mount_PoleSection> _poleSections, List<Mount_Pole> _poles, int _curGiftCount, int _curFaith, long _curHeroId)
        {
            activityId = _activityId;
            poleSections = _poleSections;
            poles = _poles;
            curGiftCount = _curGiftCount;
            curFaith = _curFaith;
            curHeroId = _curHeroId;
        }

        public byte getMainOrder()
        {
            return 200;
        }

        public byte getSubOrder()
        {
            return 1;
        }

        public long getActivityId()
        {
            return activityId;
        }

        public void setActivityId(long _activityId)
        {
            activityId = _activityId;
        }

        /// <summary>
        /// Returns the live list, so a caller that adds or removes items changes the next
        /// serialized payload.
        /// </summary>
        public List<Mount_PoleSection> getPoleSections()
        {
            return poleSections;
        }

        public void addPoleSections(Mount_PoleSection _poleSections)
        {
            poleSections.Add(_poleSections);
        }

        public List<Mount_Pole> getPoles()
        {
            return poles;
        }

        public void addPoles(Mount_Pole _poles)
        {
            poles.Add(_poles);
        }

        public int getCurGiftCount()
        {
            return curGiftCount;
        }

        public void setCurGiftCount(int _curGiftCount)
        {
            curGiftCount = _curGiftCount;
        }

        public int getCurFaith()
        {
            return curFaith;
        }

        public void setCurFaith(int _curFaith)
        {
            curFaith = _curFaith;
        }

        public long getCurHeroId()
        {
            return curHeroId;
        }

        public void setCurHeroId(long _curHeroId)
        {
            curHeroId = _curHeroId;
        }

        /// <summary>
        /// 24 covers the fixed fields (8 + 4 + 4 + 8 bytes). Each list adds a 2-byte count plus a
        /// fixed 20 or 12 bytes per item, and that figure has to cover the 4-byte length prefix and
        /// the item body written for it. With 2 sections and 3 poles: 24 + (2 + 40) + (2 + 36) =
        /// 104.
        /// </summary>
        public int GetBufSize()
        {
            return 24
                + (2 + poleSections.Count*20)
                + (2 + poles.Count*12);
}

        /// <summary>
        /// The 2 extra bytes are the main and sub order that makeFullPackage writes ahead of the
        /// body, so 104 becomes 106.
        /// </summary>
        public int GetFullPackBufSize()
        {
            return 2 + GetBufSize();
        }

        /// <summary>
        /// A positive _finalPos bounds the read. Before each field the cursor is checked, and once
        /// it has reached the bound the remaining fields keep their current values. readPackage
        /// passes -1, which turns every check off and reads the whole layout.
        /// </summary>
        public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            activityId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            // A count of zero or below runs the loop zero times.
            short _poleSectionsSize = _buf.getShort();
            for(int _index = 0; _index < _poleSectionsSize; _index++)
            {
                Mount_PoleSection _poleSections_i = new Mount_PoleSection();
                // The item reads within pos + length. setPosition then moves the cursor to that
                // end even if the item consumed fewer bytes, so the next item starts in the right
                // place.
                int _poleSections_i_length = _buf.getInt();
                int _poleSections_i_pos = _buf.getCurPos();
                _poleSections_i.ReadUnzipBuf(_buf, _poleSections_i_pos + _poleSections_i_length);
                _buf.setPosition(_poleSections_i_pos + _poleSections_i_length);
                // Items are appended, so reading twice into the same instance keeps the earlier
                // items as well.
                poleSections.Add(_poleSections_i);

            }

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            short _polesSize = _buf.getShort();
            for(int _index = 0; _index < _polesSize; _index++)
            {
                Mount_Pole _poles_i = new Mount_Pole();
                int _poles_i_length = _buf.getInt();
                int _poles_i_pos = _buf.getCurPos();
                _poles_i.ReadUnzipBuf(_buf, _poles_i_pos + _poles_i_length);
                _buf.setPosition(_poles_i_pos + _poles_i_length);
                poles.Add(_poles_i);

            }

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            curGiftCount = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            curFaith = _buf.getInt();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
            {
                return;
            }

            curHeroId = _buf.getLong();
        }

        /// <summary>
        /// The order here (activityId, sections, poles, curGiftCount, curFaith, curHeroId) must
        /// match ReadUnzipBuf exactly, since no field carries a tag.
        /// </summary>
        public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            _buf.putLong(activityId);
            // The cast keeps only the low 16 bits of Count.
            _buf.putShort((short)poleSections.Count);
            for(int _index = 0; _index < poleSections.Count; _index++)
            {
                // The length prefix comes from the item's own GetBufSize, which is the bound the
                // reader later passes back to that item.
                _buf.putInt(poleSections[_index].GetBufSize());
                poleSections[_index].PutUnzipBuf(_buf);
            }
            _buf.putShort((short)poles.Count);
            for(int _index = 0; _index < poles.Count; _index++)
            {
                _buf.putInt(poles[_index].GetBufSize());
                poles[_index].PutUnzipBuf(_buf);
            }
            _buf.putInt(curGiftCount);
            _buf.putInt(curFaith);
            _buf.putLong(curHeroId);
        }

        public byte[] makeFullPackage()
        {
            // The buffer is sized from GetBufSize, so that figure must cover every byte
            // PutUnzipBuf writes.
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize() + 2);
            _buf.put((byte)getMainOrder());
            _buf.put((byte)getSubOrder());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Writes at the caller's current buffer position without checking for room, so the caller
        /// needs GetFullPackBufSize bytes free. A null buffer makes the call return without
        /// writing.
        /// </summary>
        public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
        {
            if (null == _recBuf)
            {
                return;
            }

            _recBuf.put((byte)getMainOrder());
            _recBuf.put((byte)getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        /// <summary>
        /// Produces the body alone, with no order bytes, which is the form readPackage reads.
        /// </summary>
        public byte[] makePackage()
        {
            ALBasicProtocolPack.ALProtocolBuf _buf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(_buf);
            return _buf.getBuf();
        }

        /// <summary>
        /// Nothing here skips the two order bytes that makeFullPackage writes, so the array must
        /// hold the body by itself.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALBasicProtocolPack.ALProtocolBuf buffer = new ALBasicProtocolPack.ALProtocolBuf(_buf);
            ReadUnzipBuf(buffer, -1);
        }

        public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }

        public override string ToString()
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append("{");
            _sb.Append("activityId").Append(":").Append(activityId.ToString()).Append(", ");
            // List.ToString prints the list's type name rather than its items, so neither list
            // shows its contents in this output.
            _sb.Append("poleSections").Append(":").Append(poleSections.ToString()).Append(", ");
            _sb.Append("poles").Append(":").Append(poles.ToString()).Append(", ");
            _sb.Append("curGiftCount").Append(":").Append(curGiftCount.ToString()).Append(", ");
            _sb.Append("curFaith").Append(":").Append(curFaith.ToString()).Append(", ");
            _sb.Append("curHeroId").Append(":").Append(curHeroId.ToString()).Append(", ");
            _sb.Append("}");

            return _sb.ToString();
        }
    }


}
