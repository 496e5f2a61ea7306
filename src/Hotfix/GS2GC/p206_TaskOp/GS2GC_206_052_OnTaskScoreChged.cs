/*
 * Carries a notice for main order 206, sub order 52 that pairs a task id with a score. Both are
 * 8-byte longs and are written and read in that order.
 */
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p206_TaskOp
{
	public class GS2GC_206_052_OnTaskScoreChged : _IALProtocolStructure
	{
		private long taskId;
		private long score;

		public GS2GC_206_052_OnTaskScoreChged()
		{
			taskId = 0;
			score = 0;
		}

		public GS2GC_206_052_OnTaskScoreChged(long _taskId, long _score)
		{
			taskId = _taskId;
			score = _score;
		}

		public byte getMainOrder()
		{
			return 206;
		}

		public byte getSubOrder()
		{
			return 52;
		}

		public long getTaskId()
		{
			return taskId;
		}

		public void setTaskId(long _taskId)
		{
			taskId = _taskId;
		}

		public long getScore()
		{
			return score;
		}

		public void setScore(long _score)
		{
			score = _score;
		}
		
		/// <summary>
		/// Two 8-byte longs give 16 bytes. The full package adds the two order bytes, for 18.
		/// </summary>
		public int GetBufSize()
		{
			return 16;
		}

		public int GetFullPackBufSize()
		{
			return 16 + 2;
		}

		/// <summary>
		/// If a positive _finalPos is reached after taskId, score keeps its current value.
		/// readPackage passes -1, so both longs are read.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			taskId = _buf.getLong();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			score = _buf.getLong();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putLong(taskId);
			_buf.putLong(score);
		}

		public byte[] makeFullPackage()
		{
			// The order bytes 206 and 52 come first, then the 16-byte body.
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			protocolBuf.put(206);
			protocolBuf.put(52);
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

        /// <summary>
        /// Nothing is written when the buffer is null. Otherwise it needs room for 18 bytes.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }

            _recBuf.put(206);
            _recBuf.put(52);

            PutUnzipBuf(_recBuf);
        }
		
		public byte[] makePackage()
		{
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

		/// <summary>
		/// No order bytes are read, so the data must start at taskId.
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
			sb.Append("taskId").Append(":").Append(taskId.ToString()).Append(", ");
			sb.Append("score").Append(":").Append(score.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
