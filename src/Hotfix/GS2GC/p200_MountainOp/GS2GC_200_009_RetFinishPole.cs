/*
 * Carries the reply to finishing a pole: a result code, the current section number, an alignment
 * grade and a nested Mount_FinishData record. The three ints come first. The nested record follows
 * as a 4-byte length prefix and then its own body, which lets ReadUnzipBuf give the nested reader
 * an end bound and then jump past the record. Sizing, writing and reading of the nested part are
 * handed to Mount_FinishData's GetBufSize, PutUnzipBuf and ReadUnzipBuf.
 */
using ALBasicProtocolPack;

using Hotfix.HotfixCommon;

using Hotfix.HotfixEnum;

namespace Hotfix.GS2GC.p200_MountainOp
{
	/**
	 * 完成柱子返回
	 * 
	 *  order: 200
	 * 
	 *  sub_Order: 9
	 */

	public class GS2GC_200_009_RetFinishPole : _IALProtocolStructure
	{
		private int errCode;
		private int curSectionNum;
		/// <summary>
		/// Sent as its int value. Reading casts any int back, so a value with no named member is
		/// kept as a bare number.
		/// </summary>
		private EMountAlignGrade grade;
		///Mount_FinishData
		private Mount_FinishData finishData;

		/// <summary>
		/// Builds an empty nested record, because ReadUnzipBuf fills this existing object in place
		/// instead of creating one.
		/// </summary>
		public GS2GC_200_009_RetFinishPole()
		{
			errCode = 0;
			curSectionNum = 0;
			grade = EMountAlignGrade.NONE;
			finishData = new Mount_FinishData();
		}
		/// <summary>
		/// The given record is stored as passed. It must not be null, because PutUnzipBuf and
		/// ToString call into it.
		/// </summary>
		public GS2GC_200_009_RetFinishPole(int _errCode, int _curSectionNum, EMountAlignGrade _grade, Mount_FinishData _finishData)
		{
			errCode = _errCode;
			curSectionNum = _curSectionNum;
			grade = _grade;
			finishData = _finishData;
		}

		public byte getMainOrder()
		{
			return (byte)200;
		}

		public byte getSubOrder()
		{
			return (byte)9;
		}

		public int getErrCode(){
			return errCode;
		}

		public void setErrCode(int _errCode){
			errCode=_errCode;
		}

		public int getCurSectionNum(){
			return curSectionNum;
		}

		public void setCurSectionNum(int _curSectionNum){
			curSectionNum=_curSectionNum;
		}

		public EMountAlignGrade getGrade(){
			return grade;
		}

		public void setGrade(EMountAlignGrade _grade){
			grade=_grade;
		}

		public Mount_FinishData getFinishData(){
			return finishData;
		}

		public void setFinishData(Mount_FinishData _finishData){
			finishData=_finishData;
		}

		public int GetBufSize()
		{
			int _lenght = 0;

			_lenght += 4;
			_lenght += 4;
			_lenght += 4;

			// The nested record counts as a 4-byte length prefix plus a fixed 12 bytes, giving 4 +
			// 4 + 4 + 4 + 12 = 28 body bytes. The prefix actually written comes from
			// finishData.GetBufSize().
			_lenght += 4;//message长度
			_lenght += 12;



			return _lenght;
		}

		public int GetFullPackBufSize()
		{
			int _pack_size	= GetBufSize();
			int _head_size	= 1+1;

			return (_head_size + _pack_size);
		}

		public  void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				return ;
			}

			errCode=_buf.getInt();//一级动态类型------基型-------errCode

			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				return ;
			}

			curSectionNum=_buf.getInt();//一级动态类型------基型-------curSectionNum

			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				return ;
			}

			grade=(EMountAlignGrade)_buf.getInt();//一级动态类型------基型-------grade

			// check end?
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos){
				return ;
			}

			int _t_LLen;
			int _t_endPos;
			_t_LLen=_buf.getInt();
			// The end of the nested region is the cursor position after the prefix plus the prefix
			// value. For example, a prefix of 12 read with the cursor ending at 16 gives an end of
			// 28.
			_t_endPos=_buf.getCurPos()+_t_LLen;
			// Passing the end bound lets the nested reader stop early when its body is shorter.
			finishData.ReadUnzipBuf(_buf,_t_endPos);
			// Jumping to the end keeps the cursor aligned even if the nested reader consumed fewer
			// bytes than the prefix declared.
			_buf.setPosition(_t_endPos);

			return ;
		}

		/*
		 * 发送包体, 不带小包头抬头的buf
		 */
		public  void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt(errCode);

			_buf.putInt(curSectionNum);

			// The enum is narrowed to int for the wire, mirroring the cast in ReadUnzipBuf.
			_buf.putInt((int)grade);

			// The length is written before the body because the reader needs it to find where the
			// record ends.
			_buf.putInt(finishData.GetBufSize());
			finishData.PutUnzipBuf(_buf);

		}

		public byte[] makeFullPackage()
		{
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize()+2);

			/// 填写 小包头的 大类小类数据
			_t_buf.put( (byte) 200);

			_t_buf.put( (byte) 9);


			/// 填写 小包的包体数据
			PutUnzipBuf(_t_buf);

			return _t_buf.getBuf();
		}

		//使用已创建的buff填充数据
		public  void makeFullPackage(ALProtocolBuf _recBuf){
			if(_recBuf == null){
				return;
			}

			/// 填写 小包头的 大类小类数据
			_recBuf.put( (byte) 200);

			_recBuf.put( (byte) 9);


			/// 填写 小包的包体数据
			PutUnzipBuf(_recBuf);
		}

		public  byte[] makePackage()
		{
			ALProtocolBuf _t_buf	= ALProtocolBuf.allocate(GetBufSize());

			/// 填写 小包的包体数据
			PutUnzipBuf(_t_buf);

			return _t_buf.getBuf();
		}

		public  void readPackage(byte[] _buf)
		{
			ALProtocolBuf _t_buf=new ALProtocolBuf(_buf);
			ReadUnzipBuf(_t_buf,-1);
		}

		public  void readPackage(ALProtocolBuf _buf)
		{
			ReadUnzipBuf(_buf,-1);
		}

		public override string ToString()
		{
			System.Text.StringBuilder _sb = new System.Text.StringBuilder();

			_sb.Append("{");

			_sb.Append("errCode").Append(":").Append (errCode.ToString()).Append(", ");

			_sb.Append("curSectionNum").Append(":").Append (curSectionNum.ToString()).Append(", ");

			// Enum ToString prints the member name, or the number for an unnamed value.
			_sb.Append("grade").Append(":").Append (grade.ToString()).Append(", ");

			_sb.Append("finishData").Append(":").Append (finishData.ToString()).Append(", ");

			_sb.Append("}");

			return _sb.ToString();
		}

	}

	///  end of root class==========================
}
