/*
 * Carries a notice for main order 206, sub order 51, made of an 8-byte step value and a 4-byte
 * final step count. Both are serialized in that order to and from ALProtocolBuf.
 */
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p206_TaskOp
{
	public class GS2GC_206_051_OnStepRewardTaken : _IALProtocolStructure
	{
		private long step;
		private int finalStepCount;

		public GS2GC_206_051_OnStepRewardTaken()
		{
			step = 0;
			finalStepCount = 0;
		}

		public GS2GC_206_051_OnStepRewardTaken(long _step, int _finalStepCount)
		{
			step = _step;
			finalStepCount = _finalStepCount;
		}

		public byte getMainOrder()
		{
			return 206;
		}

		public byte getSubOrder()
		{
			return 51;
		}

		public long getStep()
		{
			return step;
		}

		public void setStep(long _step)
		{
			step = _step;
		}

		public int getFinalStepCount()
		{
			return finalStepCount;
		}

		public void setFinalStepCount(int _finalStepCount)
		{
			finalStepCount = _finalStepCount;
		}
		
		/// <summary>
		/// This is 8 bytes for step plus 4 for finalStepCount. The full package adds the two order
		/// bytes, for 14.
		/// </summary>
		public int GetBufSize()
		{
			return 12;
		}

		public int GetFullPackBufSize()
		{
			return 12 + 2;
		}

		/// <summary>
		/// With a positive _finalPos, an 8-byte body fills step and leaves finalStepCount
		/// unchanged. With -1, both fields are read.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			step = _buf.getLong();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			finalStepCount = _buf.getInt();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putLong(step);
			_buf.putInt(finalStepCount);
		}

		public byte[] makeFullPackage()
		{
			// The header bytes 206 and 51 come before the 12-byte body.
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			protocolBuf.put(206);
			protocolBuf.put(51);
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

        /// <summary>
        /// Nothing is written when the buffer is null. Otherwise it needs room for 14 bytes.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }

            _recBuf.put(206);
            _recBuf.put(51);

            PutUnzipBuf(_recBuf);
        }
		
		public byte[] makePackage()
		{
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

		/// <summary>
		/// No order bytes are read, so the data must start at step.
		/// </summary>
		public void readPackage(byte[] _buf)
		{
			ALProtocolBuf protocolBuf = new ALProtocolBuf(_buf);
			ReadUnzipBuf(protocolBuf, -1);
		}

		public void readPackage(ALProtocolBuf _buf)
		{
			ReadUnzipBuf(_buf, -1);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{");
			sb.Append("step").Append(":").Append(step.ToString()).Append(", ");
			sb.Append("finalStepCount").Append(":").Append(finalStepCount.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
