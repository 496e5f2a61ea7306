/*
 * Carries a notice for main order 206, sub order 53 that pairs an 8-byte task id with a 4-byte
 * taken count. Both are serialized in that order to and from ALProtocolBuf.
 */
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p206_TaskOp
{
	public class GS2GC_206_053_OnTaskTakenCountChged : _IALProtocolStructure
	{
		private long taskId;
		private int takenCount;

		public GS2GC_206_053_OnTaskTakenCountChged()
		{
			taskId = 0;
			takenCount = 0;
		}

		public GS2GC_206_053_OnTaskTakenCountChged(long _taskId, int _takenCount)
		{
			taskId = _taskId;
			takenCount = _takenCount;
		}

		public byte getMainOrder()
		{
			return 206;
		}

		public byte getSubOrder()
		{
			return 53;
		}

		public long getTaskId()
		{
			return taskId;
		}

		public void setTaskId(long _taskId)
		{
			taskId = _taskId;
		}

		public int getTakenCount()
		{
			return takenCount;
		}

		public void setTakenCount(int _takenCount)
		{
			takenCount = _takenCount;
		}
		
		/// <summary>
		/// This is 8 bytes for taskId plus 4 for takenCount. The full package adds the two order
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
		/// With a positive _finalPos, an 8-byte body fills taskId and leaves takenCount unchanged.
		/// With -1, both fields are read.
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

			takenCount = _buf.getInt();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putLong(taskId);
			_buf.putInt(takenCount);
		}

		public byte[] makeFullPackage()
		{
			// The order bytes 206 and 53 come before the 12-byte body.
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			protocolBuf.put(206);
			protocolBuf.put(53);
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
            _recBuf.put(53);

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
			sb.Append("takenCount").Append(":").Append(takenCount.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
