/*
 * Defines the server-to-client replies of protocol group 209, one class per sub-order from 1 to 6,
 * each turning a fixed sequence of fields into bytes through ALProtocolBuf and back. For every
 * class, GetBufSize and GetFullPackBufSize work out the byte length, and PutUnzipBuf writes the
 * fields in declaration order. ReadUnzipBuf reads them back in that same order, and
 * makeFullPackage and makePackage wrap the writer with or without the two order bytes. The size
 * methods, the writer and the reader must list the same fields in the same order, or the byte
 * counts and field boundaries drift apart.
 */
using ALBasicProtocolPack;
using System.Collections.Generic;
using System.Text;

namespace Hotfix.GS2GC.p209_ArcheryOp {

	/// <summary>
	/// Reply with sub-order 1: an error code, step, score, skill and spoils values, two lists of
	/// longs and one more long between them, all written flat with no per-element prefix.
	/// </summary>
	public class GS2GC_209_001_RetArcheryInit : _IALProtocolStructure {
		private int errCode;
		private long step;
		private int score;
		private int skillValue;
		private int spoilsValue;
		/// <summary>
		/// Starts empty in the parameterless constructor; ReadUnzipBuf appends to it without
		/// clearing, so reading twice into one instance accumulates entries.
		/// </summary>
		private System.Collections.Generic.List<long> rewardChapterList;
		private long playingRewardChapter;
		private System.Collections.Generic.List<long> gainSpoilsList;

		public GS2GC_209_001_RetArcheryInit() {
			errCode = (int)0;
			step = (long)0;
			score = (int)0;
			skillValue = (int)0;
			spoilsValue = (int)0;
			rewardChapterList = new System.Collections.Generic.List<long>();
			playingRewardChapter = (long)0;
			gainSpoilsList = new System.Collections.Generic.List<long>();
		}

		/// <summary>
		/// Stores the two list arguments by reference, so later changes the caller makes to those
		/// lists are what gets serialized; a null list makes GetBufSize and PutUnzipBuf throw a
		/// NullReferenceException on Count.
		/// </summary>
		public GS2GC_209_001_RetArcheryInit(int _errCode, long _step, int _score, int _skillValue, int _spoilsValue, System.Collections.Generic.List<long> _rewardChapterList, long _playingRewardChapter, System.Collections.Generic.List<long> _gainSpoilsList) {
			errCode = _errCode;
			step = _step;
			score = _score;
			skillValue = _skillValue;
			spoilsValue = _spoilsValue;
			rewardChapterList = _rewardChapterList;
			playingRewardChapter = _playingRewardChapter;
			gainSpoilsList = _gainSpoilsList;
		}

		public byte getMainOrder () {
			return (byte)209;
		}

		public byte getSubOrder () {
			return (byte)1;
		}

		public int getErrCode () {
			return errCode;
		}

		public void setErrCode (int _errCode) {
			errCode = _errCode;
		}

		public long getStep () {
			return step;
		}

		public void setStep (long _step) {
			step = _step;
		}

		public int getScore () {
			return score;
		}

		public void setScore (int _score) {
			score = _score;
		}

		public int getSkillValue () {
			return skillValue;
		}

		public void setSkillValue (int _skillValue) {
			skillValue = _skillValue;
		}

		public int getSpoilsValue () {
			return spoilsValue;
		}

		public void setSpoilsValue (int _spoilsValue) {
			spoilsValue = _spoilsValue;
		}

		/// <summary>
		/// Returns the live list rather than a copy, so callers that add or remove entries change
		/// what GetBufSize counts and PutUnzipBuf writes.
		/// </summary>
		public System.Collections.Generic.List<long> getRewardChapterList () {
			return rewardChapterList;
		}

		public void addRewardChapterList (long _rewardChapterList) {
			rewardChapterList.Add(_rewardChapterList);
		}

		public long getPlayingRewardChapter () {
			return playingRewardChapter;
		}

		public void setPlayingRewardChapter (long _playingRewardChapter) {
			playingRewardChapter = _playingRewardChapter;
		}

		public System.Collections.Generic.List<long> getGainSpoilsList () {
			return gainSpoilsList;
		}

		public void addGainSpoilsList (long _gainSpoilsList) {
			gainSpoilsList.Add(_gainSpoilsList);
		}

		//包体不含包头包长
		public int GetBufSize() {
			// Sums fixed widths: 4 for each int, 8 for each long, 2 for each list count and 8 per
			// list element, giving 36 + 8 × (both list counts). With two reward chapters and one
			// spoil: 36 + 24 = 60 bytes.
			int len = 0;
			len += 4;
			len += 8;
			len += 4;
			len += 4;
			len += 4;
			len += 2; len += rewardChapterList.Count * 8;
			len += 8;
			len += 2; len += gainSpoilsList.Count * 8;
			return len;
		}

		//包体含包头包长
		public int GetFullPackBufSize() {
			// Same sum as GetBufSize but starting from 2 for the main and sub order bytes that
			// makeFullPackage writes first, so the example above gives 62.
			int len = 2;
			len += 4;
			len += 8;
			len += 4;
			len += 4;
			len += 4;
			len += 2; len += rewardChapterList.Count * 8;
			len += 8;
			len += 2; len += gainSpoilsList.Count * 8;
			return len;
		}

		public void ReadUnzipBuf (ALProtocolBuf _buf, int _finalPos) {
			// A positive _finalPos marks where this structure's bytes end inside a larger buffer;
			// each field is read only while the cursor is short of it, so a shorter encoding
			// leaves the remaining fields at their current values. readPackage passes -1, which
			// skips every check and reads all fields.
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			step = _buf.getLong();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			score = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			skillValue = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			spoilsValue = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// The element count comes off the wire as a 16-bit short to mirror PutUnzipBuf; the
			// comparison with the ushort index is done as int, so a negative count adds no
			// elements.
			short rewardChapterListCnt = _buf.getShort();
			for (ushort i = 0; i < rewardChapterListCnt; i++) {
				// No _finalPos check runs between elements: once the count is read, all of its
				// longs are read.
				long tempVal = (long)0;
				tempVal = _buf.getLong();
				rewardChapterList.Add(tempVal);
			}
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			playingRewardChapter = _buf.getLong();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			short gainSpoilsListCnt = _buf.getShort();
			for (ushort i = 0; i < gainSpoilsListCnt; i++) {
				long tempVal = (long)0;
				tempVal = _buf.getLong();
				gainSpoilsList.Add(tempVal);
			}
		}

		/// <summary>
		/// Writes in exactly the order ReadUnzipBuf reads and with the widths GetBufSize counts;
		/// adding or moving a field means changing all three together.
		/// </summary>
		public void PutUnzipBuf (ALProtocolBuf _buf) {
			_buf.putInt(errCode);
			_buf.putLong(step);
			_buf.putInt(score);
			_buf.putInt(skillValue);
			_buf.putInt(spoilsValue);
			// The list length goes out as a two-byte short, matching the 2 bytes GetBufSize
			// reserves and the getShort in ReadUnzipBuf.
			_buf.putShort((short)rewardChapterList.Count);
			for (int i = 0; i < rewardChapterList.Count; i++)
				_buf.putLong(rewardChapterList[i]);
			_buf.putLong(playingRewardChapter);
			_buf.putShort((short)gainSpoilsList.Count);
			for (int i = 0; i < gainSpoilsList.Count; i++)
				_buf.putLong(gainSpoilsList[i]);
		}

		public byte[] makeFullPackage() {
			// Allocates the body size plus 2, writes main order 209 and sub-order 1, then the
			// body, so the result has the length GetFullPackBufSize reports.
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			tempBuf.put((byte)209); tempBuf.put((byte)1);
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void makeFullPackage(ALProtocolBuf _recBuf) {
			// A null target buffer writes nothing; otherwise the order bytes and body go in at the
			// buffer's current position, and the caller supplies a buffer with room for
			// GetFullPackBufSize bytes.
			if (_recBuf == null)
				return;
			_recBuf.put((byte)209); _recBuf.put((byte)1);
			PutUnzipBuf(_recBuf);
		}

		public byte[] makePackage() {
			// Body only, with no order bytes, which is the form readPackage expects.
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void readPackage (byte[] _buf) {
			// Reads errCode from the first byte, so the array must hold the body alone; a full
			// package needs its two order bytes consumed before this.
			ALProtocolBuf tempBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(tempBuf, -1);
		}

		public void readPackage (ALProtocolBuf _buf) {
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString() {
			StringBuilder tempStrBld = new StringBuilder();
			tempStrBld.Append("{");
			tempStrBld.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			tempStrBld.Append("step").Append(":").Append(step.ToString()).Append(", ");
			tempStrBld.Append("score").Append(":").Append(score.ToString()).Append(", ");
			tempStrBld.Append("skillValue").Append(":").Append(skillValue.ToString()).Append(", ");
			tempStrBld.Append("spoilsValue").Append(":").Append(spoilsValue.ToString()).Append(", ");
			// List.ToString gives the list's type name rather than its elements, so the two list
			// fields show no contents in this text.
			tempStrBld.Append("rewardChapterList").Append(":").Append(rewardChapterList.ToString()).Append(", ");
			tempStrBld.Append("playingRewardChapter").Append(":").Append(playingRewardChapter.ToString()).Append(", ");
			tempStrBld.Append("gainSpoilsList").Append(":").Append(gainSpoilsList.ToString()).Append(", ");
			// Every field, the last one included, is followed by ", " before the closing brace.
			tempStrBld.Append("}");
			return tempStrBld.ToString();
		}

	}
}

namespace Hotfix.GS2GC.p209_ArcheryOp {

	/// <summary>
	/// Reply with sub-order 2 carrying an error code and one long id, a fixed 12-byte body.
	/// </summary>
	public class GS2GC_209_002_RetCreateTarget : _IALProtocolStructure {
		private int errCode;
		private long enemyId;

		public GS2GC_209_002_RetCreateTarget() {
			errCode = (int)0;
			enemyId = (long)0;
		}

		public GS2GC_209_002_RetCreateTarget(int _errCode, long _enemyId) {
			errCode = _errCode;
			enemyId = _enemyId;
		}

		public byte getMainOrder () {
			return (byte)209;
		}

		public byte getSubOrder () {
			return (byte)2;
		}

		public int getErrCode () {
			return errCode;
		}

		public void setErrCode (int _errCode) {
			errCode = _errCode;
		}

		public long getEnemyId () {
			return enemyId;
		}

		public void setEnemyId (long _enemyId) {
			enemyId = _enemyId;
		}

		//包体不含包头包长
		public int GetBufSize() {
			// 4 for the int plus 8 for the long: always 12, since there are no lists.
			int len = 0;
			len += 4;
			len += 8;
			return len;
		}

		//包体含包头包长
		public int GetFullPackBufSize() {
			// 2 order bytes plus the 12-byte body: 14, the size makeFullPackage allocates.
			int len = 2;
			len += 4;
			len += 8;
			return len;
		}

		public void ReadUnzipBuf (ALProtocolBuf _buf, int _finalPos) {
			// With _finalPos at or before the cursor nothing is read and both fields keep their
			// current values; readPackage passes -1 so both are always read.
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			enemyId = _buf.getLong();
		}

		public void PutUnzipBuf (ALProtocolBuf _buf) {
			_buf.putInt(errCode);
			_buf.putLong(enemyId);
		}

		public byte[] makeFullPackage() {
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			tempBuf.put((byte)209); tempBuf.put((byte)2);
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		/// <summary>
		/// Appends at the buffer's current position, so several packages can be written back to
		/// back into one caller-owned buffer.
		/// </summary>
		public void makeFullPackage(ALProtocolBuf _recBuf) {
			if (_recBuf == null)
				return;
			_recBuf.put((byte)209); _recBuf.put((byte)2);
			PutUnzipBuf(_recBuf);
		}

		public byte[] makePackage() {
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void readPackage (byte[] _buf) {
			ALProtocolBuf tempBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(tempBuf, -1);
		}

		public void readPackage (ALProtocolBuf _buf) {
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString() {
			StringBuilder tempStrBld = new StringBuilder();
			tempStrBld.Append("{");
			tempStrBld.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			tempStrBld.Append("enemyId").Append(":").Append(enemyId.ToString()).Append(", ");
			tempStrBld.Append("}");
			return tempStrBld.ToString();
		}

	}
}

namespace Hotfix.GS2GC.p209_ArcheryOp {

	/// <summary>
	/// Reply with sub-order 3, with the same 12-byte layout as sub-order 2, an int error code then
	/// a long id, so only the sub-order byte tells the two apart on the wire.
	/// </summary>
	public class GS2GC_209_003_RetDestroyTarget : _IALProtocolStructure {
		private int errCode;
		private long targetId;

		public GS2GC_209_003_RetDestroyTarget() {
			errCode = (int)0;
			targetId = (long)0;
		}

		public GS2GC_209_003_RetDestroyTarget(int _errCode, long _targetId) {
			errCode = _errCode;
			targetId = _targetId;
		}

		public byte getMainOrder () {
			return (byte)209;
		}

		public byte getSubOrder () {
			return (byte)3;
		}

		public int getErrCode () {
			return errCode;
		}

		public void setErrCode (int _errCode) {
			errCode = _errCode;
		}

		public long getTargetId () {
			return targetId;
		}

		public void setTargetId (long _targetId) {
			targetId = _targetId;
		}

		//包体不含包头包长
		public int GetBufSize() {
			int len = 0;
			len += 4;
			len += 8;
			return len;
		}

		//包体含包头包长
		public int GetFullPackBufSize() {
			int len = 2;
			len += 4;
			len += 8;
			return len;
		}

		/// <summary>
		/// Same bounded read as the other replies: the int first, then the long, each only while
		/// the cursor is short of a positive _finalPos.
		/// </summary>
		public void ReadUnzipBuf (ALProtocolBuf _buf, int _finalPos) {
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			targetId = _buf.getLong();
		}

		public void PutUnzipBuf (ALProtocolBuf _buf) {
			_buf.putInt(errCode);
			_buf.putLong(targetId);
		}

		public byte[] makeFullPackage() {
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			tempBuf.put((byte)209); tempBuf.put((byte)3);
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void makeFullPackage(ALProtocolBuf _recBuf) {
			if (_recBuf == null)
				return;
			_recBuf.put((byte)209); _recBuf.put((byte)3);
			PutUnzipBuf(_recBuf);
		}

		public byte[] makePackage() {
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void readPackage (byte[] _buf) {
			ALProtocolBuf tempBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(tempBuf, -1);
		}

		public void readPackage (ALProtocolBuf _buf) {
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString() {
			StringBuilder tempStrBld = new StringBuilder();
			tempStrBld.Append("{");
			tempStrBld.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			tempStrBld.Append("targetId").Append(":").Append(targetId.ToString()).Append(", ");
			tempStrBld.Append("}");
			return tempStrBld.ToString();
		}

	}
}

namespace Hotfix.GS2GC.p209_ArcheryOp {

	/// <summary>
	/// Reply with sub-order 4: a long run of scalar before-and-after values followed by a list of
	/// Common.Common_ItemInfo, each item written with its own length prefix so the reader can step
	/// over it.
	/// </summary>
	public class GS2GC_209_004_RetArcheryTarget : _IALProtocolStructure {
		private int errCode;
		private long targetId;
		private long positionId;
		private int score;
		private int killScore;
		private int noHitScore;
		private long oriStep;
		private long newStep;
		private int oriScore;
		private int newScore;
		private int oriSkillValue;
		private int newSkillValue;
		/// <summary>
		/// Holds nested structures rather than primitives, so each element carries a 4-byte size
		/// before its body on the wire.
		/// </summary>
		private System.Collections.Generic.List<Common.Common_ItemInfo> itemList;

		public GS2GC_209_004_RetArcheryTarget() {
			errCode = (int)0;
			targetId = (long)0;
			positionId = (long)0;
			score = (int)0;
			killScore = (int)0;
			noHitScore = (int)0;
			oriStep = (long)0;
			newStep = (long)0;
			oriScore = (int)0;
			newScore = (int)0;
			oriSkillValue = (int)0;
			newSkillValue = (int)0;
			itemList = new System.Collections.Generic.List<Common.Common_ItemInfo>();
		}

		public GS2GC_209_004_RetArcheryTarget(int _errCode, long _targetId, long _positionId, int _score, int _killScore, int _noHitScore, long _oriStep, long _newStep, int _oriScore, int _newScore, int _oriSkillValue, int _newSkillValue, System.Collections.Generic.List<Common.Common_ItemInfo> _itemList) {
			errCode = _errCode;
			targetId = _targetId;
			positionId = _positionId;
			score = _score;
			killScore = _killScore;
			noHitScore = _noHitScore;
			oriStep = _oriStep;
			newStep = _newStep;
			oriScore = _oriScore;
			newScore = _newScore;
			oriSkillValue = _oriSkillValue;
			newSkillValue = _newSkillValue;
			itemList = _itemList;
		}

		public byte getMainOrder () {
			return (byte)209;
		}

		public byte getSubOrder () {
			return (byte)4;
		}

		public int getErrCode () {
			return errCode;
		}

		public void setErrCode (int _errCode) {
			errCode = _errCode;
		}

		public long getTargetId () {
			return targetId;
		}

		public void setTargetId (long _targetId) {
			targetId = _targetId;
		}

		public long getPositionId () {
			return positionId;
		}

		public void setPositionId (long _positionId) {
			positionId = _positionId;
		}

		public int getScore () {
			return score;
		}

		public void setScore (int _score) {
			score = _score;
		}

		public int getKillScore () {
			return killScore;
		}

		public void setKillScore (int _killScore) {
			killScore = _killScore;
		}

		public int getNoHitScore () {
			return noHitScore;
		}

		public void setNoHitScore (int _noHitScore) {
			noHitScore = _noHitScore;
		}

		public long getOriStep () {
			return oriStep;
		}

		public void setOriStep (long _oriStep) {
			oriStep = _oriStep;
		}

		public long getNewStep () {
			return newStep;
		}

		public void setNewStep (long _newStep) {
			newStep = _newStep;
		}

		public int getOriScore () {
			return oriScore;
		}

		public void setOriScore (int _oriScore) {
			oriScore = _oriScore;
		}

		public int getNewScore () {
			return newScore;
		}

		public void setNewScore (int _newScore) {
			newScore = _newScore;
		}

		public int getOriSkillValue () {
			return oriSkillValue;
		}

		public void setOriSkillValue (int _oriSkillValue) {
			oriSkillValue = _oriSkillValue;
		}

		public int getNewSkillValue () {
			return newSkillValue;
		}

		public void setNewSkillValue (int _newSkillValue) {
			newSkillValue = _newSkillValue;
		}

		public System.Collections.Generic.List<Common.Common_ItemInfo> getItemList () {
			return itemList;
		}

		public void addItemList (Common.Common_ItemInfo _itemList) {
			itemList.Add(_itemList);
		}

		//包体不含包头包长
		public int GetBufSize() {
			// The scalars come to 64 bytes and the list count to 2, so the fixed part is 66; two
			// items add 48, giving 114 for the body and 116 for the full package.
			int len = 0;
			len += 4;
			len += 8;
			len += 8;
			len += 4;
			len += 4;
			len += 4;
			len += 8;
			len += 8;
			len += 4;
			len += 4;
			len += 4;
			len += 4;
			// Counts a flat 24 bytes per item, while PutUnzipBuf writes a 4-byte prefix plus
			// whatever each item's own GetBufSize returns; the buffers allocated here hold the
			// output only while that prefix and body come to 24 bytes per item.
			len += 2; len += itemList.Count * 24;
			return len;
		}

		//包体含包头包长
		public int GetFullPackBufSize() {
			int len = 2;
			len += 4;
			len += 8;
			len += 8;
			len += 4;
			len += 4;
			len += 4;
			len += 8;
			len += 8;
			len += 4;
			len += 4;
			len += 4;
			len += 4;
			len += 2; len += itemList.Count * 24;
			return len;
		}

		public void ReadUnzipBuf (ALProtocolBuf _buf, int _finalPos) {
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			targetId = _buf.getLong();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			positionId = _buf.getLong();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			score = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			killScore = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			noHitScore = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			oriStep = _buf.getLong();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			newStep = _buf.getLong();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			oriScore = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			newScore = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			oriSkillValue = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			newSkillValue = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// Count read as a short, as in sub-order 1; each following element is framed by its
			// own size prefix.
			short itemListCnt = _buf.getShort();
			for (ushort i = 0; i < itemListCnt; i++) {
				Common.Common_ItemInfo tempVal = new Common.Common_ItemInfo();
				// The element's byte length comes first, and startPos + singleSize is passed down
				// as that element's _finalPos so its reader stops at its own end.
				int singleSize = _buf.getInt();
				int startPos = _buf.getCurPos ();
				tempVal.ReadUnzipBuf(_buf, startPos + singleSize);
				// Moves the cursor to the end of the element whatever its reader consumed, so an
				// element with more bytes than its reader knows is skipped and the next one starts
				// in the right place.
				_buf.setPosition(startPos + singleSize);
				itemList.Add(tempVal);
			}
		}

		public void PutUnzipBuf (ALProtocolBuf _buf) {
			_buf.putInt(errCode);
			_buf.putLong(targetId);
			_buf.putLong(positionId);
			_buf.putInt(score);
			_buf.putInt(killScore);
			_buf.putInt(noHitScore);
			_buf.putLong(oriStep);
			_buf.putLong(newStep);
			_buf.putInt(oriScore);
			_buf.putInt(newScore);
			_buf.putInt(oriSkillValue);
			_buf.putInt(newSkillValue);
			_buf.putShort((short)itemList.Count);
			for (int i = 0; i < itemList.Count; i++) {
				// The prefix is taken from the item's GetBufSize before its body is written, and
				// ReadUnzipBuf uses it to bound and skip each element.
				_buf.putInt((int)itemList[i].GetBufSize());
				itemList[i].PutUnzipBuf(_buf);
			}
		}

		public byte[] makeFullPackage() {
			// Allocates the size from GetBufSize plus the two order bytes 209 and 4; its capacity
			// rests on the 24-bytes-per-item count above.
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			tempBuf.put((byte)209); tempBuf.put((byte)4);
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void makeFullPackage(ALProtocolBuf _recBuf) {
			if (_recBuf == null)
				return;
			_recBuf.put((byte)209); _recBuf.put((byte)4);
			PutUnzipBuf(_recBuf);
		}

		public byte[] makePackage() {
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void readPackage (byte[] _buf) {
			ALProtocolBuf tempBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(tempBuf, -1);
		}

		public void readPackage (ALProtocolBuf _buf) {
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString() {
			StringBuilder tempStrBld = new StringBuilder();
			tempStrBld.Append("{");
			tempStrBld.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			tempStrBld.Append("targetId").Append(":").Append(targetId.ToString()).Append(", ");
			tempStrBld.Append("positionId").Append(":").Append(positionId.ToString()).Append(", ");
			tempStrBld.Append("score").Append(":").Append(score.ToString()).Append(", ");
			tempStrBld.Append("killScore").Append(":").Append(killScore.ToString()).Append(", ");
			tempStrBld.Append("noHitScore").Append(":").Append(noHitScore.ToString()).Append(", ");
			tempStrBld.Append("oriStep").Append(":").Append(oriStep.ToString()).Append(", ");
			tempStrBld.Append("newStep").Append(":").Append(newStep.ToString()).Append(", ");
			tempStrBld.Append("oriScore").Append(":").Append(oriScore.ToString()).Append(", ");
			tempStrBld.Append("newScore").Append(":").Append(newScore.ToString()).Append(", ");
			tempStrBld.Append("oriSkillValue").Append(":").Append(oriSkillValue.ToString()).Append(", ");
			tempStrBld.Append("newSkillValue").Append(":").Append(newSkillValue.ToString()).Append(", ");
			// The item list is printed through List.ToString, so only its type name appears, not
			// the items.
			tempStrBld.Append("itemList").Append(":").Append(itemList.ToString()).Append(", ");
			tempStrBld.Append("}");
			return tempStrBld.ToString();
		}

	}
}

namespace Hotfix.GS2GC.p209_ArcheryOp {

	/// <summary>
	/// Reply with sub-order 5 carrying an error code and a long id, with the same 12-byte body as
	/// sub-orders 2 and 3.
	/// </summary>
	public class GS2GC_209_005_RetActiveSkill : _IALProtocolStructure {
		private int errCode;
		private long skillId;

		public GS2GC_209_005_RetActiveSkill() {
			errCode = (int)0;
			skillId = (long)0;
		}

		public GS2GC_209_005_RetActiveSkill(int _errCode, long _skillId) {
			errCode = _errCode;
			skillId = _skillId;
		}

		public byte getMainOrder () {
			return (byte)209;
		}

		public byte getSubOrder () {
			return (byte)5;
		}

		public int getErrCode () {
			return errCode;
		}

		public void setErrCode (int _errCode) {
			errCode = _errCode;
		}

		public long getSkillId () {
			return skillId;
		}

		public void setSkillId (long _skillId) {
			skillId = _skillId;
		}

		//包体不含包头包长
		public int GetBufSize() {
			int len = 0;
			len += 4;
			len += 8;
			return len;
		}

		//包体含包头包长
		public int GetFullPackBufSize() {
			int len = 2;
			len += 4;
			len += 8;
			return len;
		}

		/// <summary>
		/// Reads the int then the long, stopping early only when a positive _finalPos has already
		/// been reached.
		/// </summary>
		public void ReadUnzipBuf (ALProtocolBuf _buf, int _finalPos) {
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			skillId = _buf.getLong();
		}

		public void PutUnzipBuf (ALProtocolBuf _buf) {
			_buf.putInt(errCode);
			_buf.putLong(skillId);
		}

		/// <summary>
		/// The result is 14 bytes: 209, then 5, then the 12-byte body.
		/// </summary>
		public byte[] makeFullPackage() {
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			tempBuf.put((byte)209); tempBuf.put((byte)5);
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void makeFullPackage(ALProtocolBuf _recBuf) {
			if (_recBuf == null)
				return;
			_recBuf.put((byte)209); _recBuf.put((byte)5);
			PutUnzipBuf(_recBuf);
		}

		public byte[] makePackage() {
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void readPackage (byte[] _buf) {
			ALProtocolBuf tempBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(tempBuf, -1);
		}

		public void readPackage (ALProtocolBuf _buf) {
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString() {
			StringBuilder tempStrBld = new StringBuilder();
			tempStrBld.Append("{");
			tempStrBld.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			tempStrBld.Append("skillId").Append(":").Append(skillId.ToString()).Append(", ");
			tempStrBld.Append("}");
			return tempStrBld.ToString();
		}

	}
}

namespace Hotfix.GS2GC.p209_ArcheryOp {

	/// <summary>
	/// Reply with sub-order 6: an error code and a list of HotfixCommon.Archery_Reward, each
	/// element framed by a 4-byte size prefix as in sub-order 4.
	/// </summary>
	public class GS2GC_209_006_RetDrawSpoilsReward : _IALProtocolStructure {
		private int errCode;
		private System.Collections.Generic.List<HotfixCommon.Archery_Reward> rewardList;

		public GS2GC_209_006_RetDrawSpoilsReward() {
			errCode = (int)0;
			rewardList = new System.Collections.Generic.List<HotfixCommon.Archery_Reward>();
		}

		public GS2GC_209_006_RetDrawSpoilsReward(int _errCode, System.Collections.Generic.List<HotfixCommon.Archery_Reward> _rewardList) {
			errCode = _errCode;
			rewardList = _rewardList;
		}

		public byte getMainOrder () {
			return (byte)209;
		}

		public byte getSubOrder () {
			return (byte)6;
		}

		public int getErrCode () {
			return errCode;
		}

		public void setErrCode (int _errCode) {
			errCode = _errCode;
		}

		public System.Collections.Generic.List<HotfixCommon.Archery_Reward> getRewardList () {
			return rewardList;
		}

		public void addRewardList (HotfixCommon.Archery_Reward _rewardList) {
			rewardList.Add(_rewardList);
		}

		//包体不含包头包长
		public int GetBufSize() {
			int len = 0;
			len += 4;
			len += 2;
			// Unlike sub-order 4, asks each element for its own size and adds 4 for its prefix, so
			// the total follows each reward's actual length. Two rewards of 10 bytes each give 4 +
			// 2 + 14 + 14 = 34.
			for (int i = 0; i < rewardList.Count; i++) {
				len += 4; len += rewardList[i].GetBufSize();
			}
			return len;
		}

		//包体含包头包长
		public int GetFullPackBufSize() {
			int len = 2;
			len += 4;
			len += 2;
			for (int i = 0; i < rewardList.Count; i++) {
				len += 4; len += rewardList[i].GetBufSize();
			}
			return len;
		}

		public void ReadUnzipBuf (ALProtocolBuf _buf, int _finalPos) {
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			errCode = _buf.getInt();
			if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
				return;
			// The count is read only if _finalPos has not been reached; after that every element
			// is read regardless of _finalPos, each bounded only by its own size prefix.
			short rewardListCnt = _buf.getShort();
			for (ushort i = 0; i < rewardListCnt; i++) {
				Hotfix.HotfixCommon.Archery_Reward tempVal = new Hotfix.HotfixCommon.Archery_Reward();
				int singleSize = _buf.getInt();
				int startPos = _buf.getCurPos ();
				// The element reader gets startPos + singleSize as its limit, and the setPosition
				// that follows lands the cursor on the next element even if the reward read fewer
				// bytes than its prefix declared.
				tempVal.ReadUnzipBuf(_buf, startPos + singleSize);
				_buf.setPosition(startPos + singleSize);
				rewardList.Add(tempVal);
			}
		}

		public void PutUnzipBuf (ALProtocolBuf _buf) {
			_buf.putInt(errCode);
			_buf.putShort((short)rewardList.Count);
			for (int i = 0; i < rewardList.Count; i++) {
				// The size written here is the same GetBufSize value the size methods summed,
				// keeping the allocated buffer and the written bytes in step.
				_buf.putInt((int)rewardList[i].GetBufSize());
				rewardList[i].PutUnzipBuf(_buf);
			}
		}

		public byte[] makeFullPackage() {
			// Allocates GetBufSize plus 2, which equals GetFullPackBufSize, then writes 209, 6 and
			// the body.
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			tempBuf.put((byte)209); tempBuf.put((byte)6);
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void makeFullPackage(ALProtocolBuf _recBuf) {
			if (_recBuf == null)
				return;
			_recBuf.put((byte)209); _recBuf.put((byte)6);
			PutUnzipBuf(_recBuf);
		}

		public byte[] makePackage() {
			ALProtocolBuf tempBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(tempBuf);
			return tempBuf.getBuf();
		}

		public void readPackage (byte[] _buf) {
			ALProtocolBuf tempBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(tempBuf, -1);
		}

		public void readPackage (ALProtocolBuf _buf) {
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString() {
			StringBuilder tempStrBld = new StringBuilder();
			tempStrBld.Append("{");
			tempStrBld.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			// Shows the list's type name rather than the rewards, since List.ToString does not
			// list its elements.
			tempStrBld.Append("rewardList").Append(":").Append(rewardList.ToString()).Append(", ");
			tempStrBld.Append("}");
			return tempStrBld.ToString();
		}

	}
}
