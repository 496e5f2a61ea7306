/*
 * Carries a choose-food reply for main order 205, sub order 2: an error code and a food id, each a
 * 4-byte int. PutUnzipBuf packs them in that order and ReadUnzipBuf reads them back in the same
 * order.
 */
using System.Text;
using ALBasicProtocolPack;

namespace Hotfix.GS2GC.p205_FoodOp
{
	public class GS2GC_205_002_RetChooseFood : _IALProtocolStructure
	{
		private int errCode;
		private int foodId;

		public GS2GC_205_002_RetChooseFood()
		{
			errCode = 0;
			foodId = 0;
		}

		public GS2GC_205_002_RetChooseFood(int _errCode, int _foodId)
		{
			errCode = _errCode;
			foodId = _foodId;
		}

		public byte getMainOrder()
		{
			return 205;
		}

		public byte getSubOrder()
		{
			return 2;
		}

		public int getErrCode()
		{
			return errCode;
		}

		public void setErrCode(int _errCode)
		{
			errCode = _errCode;
		}

		public int getFoodId()
		{
			return foodId;
		}

		public void setFoodId(int _foodId)
		{
			foodId = _foodId;
		}
		
		/// <summary>
		/// Two 4-byte ints give 8 bytes. GetFullPackBufSize adds 2 for the order bytes, for 10.
		/// </summary>
		public int GetBufSize()
		{
			return 8;
		}

		public int GetFullPackBufSize()
		{
			return 8 + 2;
		}

		/// <summary>
		/// If a positive _finalPos is reached after errCode, foodId is left at its current value,
		/// which is 0 on a fresh instance. readPackage passes -1, so both ints are read.
		/// </summary>
		public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
		{
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			errCode = _buf.getInt();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos)
			{
				return;
			}

			foodId = _buf.getInt();
		}

		public void PutUnzipBuf(ALProtocolBuf _buf)
		{
			_buf.putInt(errCode);
			_buf.putInt(foodId);
		}

		public byte[] makeFullPackage()
		{
			// The order bytes 205 and 2 come first, then the 8-byte body.
			ALProtocolBuf protocolBuf = ALProtocolBuf.allocate(GetBufSize() + 2);
			protocolBuf.put(205);
			protocolBuf.put(2);
			PutUnzipBuf(protocolBuf);

			return protocolBuf.getBuf();
		}

        /// <summary>
        /// Nothing is written when the buffer is null. Otherwise the caller's buffer needs room for
        /// 10 bytes.
        /// </summary>
        public void makeFullPackage(ALProtocolBuf _recBuf)
        {
            if (_recBuf == null)
            {
                return;
            }

            _recBuf.put(205);
            _recBuf.put(2);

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
			sb.Append("foodId").Append(":").Append(foodId.ToString()).Append(", ");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
