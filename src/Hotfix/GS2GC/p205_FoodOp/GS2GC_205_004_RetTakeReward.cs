/*
 * Carries the take-reward reply for main order 205, sub order 4. Its only field is a 4-byte error
 * code, which PutUnzipBuf writes and ReadUnzipBuf reads back.
 */
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p205_FoodOp
{
	public class GS2GC_205_004_RetTakeReward : _IALProtocolStructure
	{
		private int errCode;

		public GS2GC_205_004_RetTakeReward()
		{
			errCode = 0;
		}

		public GS2GC_205_004_RetTakeReward(int _errCode)
		{
			errCode = _errCode;
		}

		public byte getMainOrder()
		{
			return 205;
		}

		public byte getSubOrder()
		{
			return 4;
		}

		public int getErrCode()
		{
			return errCode;
		}

		public void setErrCode(int _errCode)
		{
			errCode = _errCode;
		}
		
		/// <summary>
		/// The body is the single 4-byte int. The full package adds 2 order bytes, for 6.
		/// </summary>
		public int GetBufSize()
		{
			return 4;
		}

		public int GetFullPackBufSize()
		{
			return 4 + 2;
		}

		/// <summary>
		/// If a positive _finalPos has already been reached, the code keeps its current value.
		/// readPackage passes -1, so in that path the int is read.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			errCode = _buf.getInt();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt(errCode);
		}

		public byte[] makeFullPackage()
		{
			// Six bytes are allocated: the order bytes 205 and 4, then the 4-byte code.
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			protocolBuf.put(205);
			protocolBuf.put(4);
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

        /// <summary>
        /// Nothing is written when the buffer is null, and no space check is made here.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }

            _recBuf.put(205);
            _recBuf.put(4);

            PutUnzipBuf(_recBuf);
        }
		
		public byte[] makePackage()
		{
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

		/// <summary>
		/// No order bytes are read, so the data must start at errCode.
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
			sb.Append("errCode").Append(":").Append(errCode.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
