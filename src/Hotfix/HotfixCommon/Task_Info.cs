/*
 * Encodes a task id, a total score and a taken count in a fixed 20-byte body: two 8-byte longs,
 * then one 4-byte int. Writing and reading follow the same field order. Every make and read method
 * goes through PutUnzipBuf or ReadUnzipBuf.
 */
using System;
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.HotfixCommon
{
    public class Task_Info : ALBasicProtocolPack._IALProtocolStructure
    {
        private long taskId;
        private long totalScore;
        private int takenCount;

        public Task_Info()
        {
            this.taskId = 0;
            this.totalScore = 0;
            this.takenCount = 0;
        }

        public Task_Info(long _taskId, long _totalScore, int _takenCount)
        {
            this.taskId = _taskId;
            this.totalScore = _totalScore;
            this.takenCount = _takenCount;
        }

        public byte getMainOrder()
        {
            return 0;
        }
        public byte getSubOrder()
        {
            return 0;
        }

        public long getTaskId()
        {
            return this.taskId;
        }
        public void setTaskId(long _taskId)
        {
            this.taskId = _taskId;
        }






        public long getTotalScore()
        {
            return this.totalScore;
        }
        public void setTotalScore(long _totalScore)
        {
            this.totalScore = _totalScore;
        }






        public int getTakenCount()
        {
            return this.takenCount;
        }
        public void setTakenCount(int _takenCount)
        {
            this.takenCount = _takenCount;
        }







        /// <summary>
        /// 8 + 8 + 4 = 20, fixed regardless of the field values.
        /// </summary>
        public int GetBufSize()
        {
            return 20; ;
        }

        /// <summary>
        /// The 20-byte body plus the two order bytes.
        /// </summary>
        public int GetFullPackBufSize()
        {
            return 22; ;
        }

        /// <summary>
        /// A positive _finalPos that stops after totalScore leaves takenCount as it was; a bound of
        /// zero or less reads all three fields.
        /// </summary>
        public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
        {
            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            taskId = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            totalScore = _buf.getLong();

            if (_finalPos > 0 && _buf.getCurPos() >= _finalPos) { return; }
            takenCount = _buf.getInt();
        }

        /// <summary>
        /// The int goes last; the reader expects exactly this order and these widths.
        /// </summary>
        public void PutUnzipBuf(ALProtocolBuf _buf)
        {
            _buf.putLong(taskId);
            _buf.putLong(totalScore);
            _buf.putInt(takenCount);
        }

        /// <summary>
        /// Returns a 22-byte array: two zero order bytes, then the 20-byte body.
        /// </summary>
        public byte[] makeFullPackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize() + 2);
            buf.put(getMainOrder());
            buf.put(getSubOrder());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        /// <summary>
        /// A null buffer returns without writing anything.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null) { return; }
            _recBuf.put(getMainOrder());
            _recBuf.put(getSubOrder());
            PutUnzipBuf(_recBuf);
        }

        public byte[] makePackage()
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(GetBufSize());
            PutUnzipBuf(buf);
            return buf.getBuf();
        }

        /// <summary>
        /// Expects the body only, since no order bytes are consumed here.
        /// </summary>
        public void readPackage(byte[] _buf)
        {
            ALProtocolBuf buf = new ALProtocolBuf(_buf);
            ReadUnzipBuf(buf, -1);
        }
        public void readPackage(ALProtocolBuf _buf)
        {
            ReadUnzipBuf(_buf, -1);
        }


        public override String ToString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("{");
            stb.Append("taskId").Append(":").Append(taskId.ToString()).Append(", ");
            stb.Append("totalScore").Append(":").Append(totalScore.ToString()).Append(", ");
            stb.Append("takenCount").Append(":").Append(takenCount.ToString()).Append(", ");
            stb.Append("}");
            return stb.ToString();
        }
    }
}
