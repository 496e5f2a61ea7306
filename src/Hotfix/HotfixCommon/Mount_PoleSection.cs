/*
 * Holds one record of a long id, a float and an int, and converts it to and from an ALProtocolBuf
 * byte layout. PutUnzipBuf writes the three fields in a fixed order and ReadUnzipBuf reads them
 * back in that same order, so those two methods and GetBufSize must change together. The
 * makePackage variants size a new buffer from GetBufSize or GetFullPackBufSize before writing, and
 * the readPackage variants read with no end limit.
 */
namespace Hotfix.HotfixCommon
{
	using System.Text;
	
	/// <summary>
	/// MH xxÇÃ¿©
	/// </summary>
	public class Mount_PoleSection : ALBasicProtocolPack._IALProtocolStructure
	{
		private long material_Id;

		private float offset;

		private int score;

		public Mount_PoleSection()
		{
			material_Id = 0;
			offset = 0;
			score = 0;
		}

		public Mount_PoleSection(long _material_Id, float _offset, int _score)
		{
			this.material_Id = _material_Id;
			this.offset = _offset;
			this.score = _score;
		}

		public byte getMainOrder()
		{
			// Both order bytes are 0, so a full package of this type starts with two zero bytes.
			return 0;
		}

		public byte getSubOrder()
		{
			return 0;
		}


		public long getMaterial_Id()
		{
			return material_Id;
		}

		public void setMaterial_Id(long _material_Id)
		{
			material_Id = _material_Id;
		}
		public float getOffset()
		{
			return offset;
		}

		public void setOffset(float _offset)
		{
			offset = _offset;
		}
		public int getScore()
		{
			return score;
		}

		public void setScore(int _score)
		{
			score = _score;
		}

		public int GetBufSize()
		{
			// The body size is fixed at 16 bytes: 8 for the long, 4 for the float and 4 for the
			// int, matching the three writes in PutUnzipBuf.
			return 0
				 + 8
				 + 4
				 + 4
				;
		}
		
		/// <summary>
		/// È¡°ü³å´óÐ¡
		/// </summary>
		public int GetFullPackBufSize()
		{
			// Adds the two order bytes that makeFullPackage writes before the body, giving 18
			// bytes for this type.
			return 0
				 + 1 + 1
				 + GetBufSize();
		}

		/// <summary>
		/// ½âÑ¹»º³åÇø
		/// </summary>
		public void ReadUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf,int _finalPos)
		{
			// A positive _finalPos marks where this record ends inside a larger buffer. Once the
			// read position reaches it, the remaining fields keep their current values, so a
			// record holding fewer fields still loads. A value of -1 turns the checks off.
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			material_Id = _buf.getLong();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			offset = _buf.getFloat();
			if(_finalPos > 0 && _buf.getCurPos() >= _finalPos) return;
			score = _buf.getInt();
		}

		/// <summary>
		/// Ñ¹Ëõ»º³åÇø
		/// </summary>
		public void PutUnzipBuf(ALBasicProtocolPack.ALProtocolBuf _buf)
		{
			_buf.putLong(material_Id);
			_buf.putFloat(offset);
			_buf.putInt(score);
		}

		/// <summary>
		/// Éú³ÉÍêÕûÐ­Òé°ü(°üÍ·+Ìå)
		/// </summary>
		public byte[] makeFullPackage()
		{
			// The buffer is allocated at exactly the full size, so the body written must match
			// GetBufSize.
			ALBasicProtocolPack.ALProtocolBuf tmpBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetFullPackBufSize());
			tmpBuf.put((byte)getMainOrder());
			tmpBuf.put((byte)getSubOrder());
			PutUnzipBuf(tmpBuf);
			return tmpBuf.getBuf();
		}

		public void makeFullPackage(ALBasicProtocolPack.ALProtocolBuf _recBuf)
		{
			// A null target buffer is ignored and nothing is written.
			if(_recBuf == null) return;
			_recBuf.put((byte)getMainOrder());
			_recBuf.put((byte)getSubOrder());
			PutUnzipBuf(_recBuf);
		}

		/// <summary>
		/// Éú³ÉÐ­ÒéÌå°ü
		/// </summary>
		public byte[] makePackage()
		{
			ALBasicProtocolPack.ALProtocolBuf tmpBuf = ALBasicProtocolPack.ALProtocolBuf.allocate(GetBufSize());
			PutUnzipBuf(tmpBuf);
			return tmpBuf.getBuf();
		}

		/// <summary>
		/// class 2 stream from network
		/// </summary>
		public void readPackage(byte[] _buf)
		{
			ALBasicProtocolPack.ALProtocolBuf tmpBuf = new ALBasicProtocolPack.ALProtocolBuf(_buf);
			ReadUnzipBuf(tmpBuf,-1);
		}

		/// <summary>
		/// class 2 stream from network
		/// </summary>
		public void readPackage(ALBasicProtocolPack.ALProtocolBuf _buf)
		{
			ReadUnzipBuf(_buf,-1);
		}

		/// <summary>
		/// data format to string
		/// </summary>
		public override string ToString()
		{
			StringBuilder tmpStringBuilder = new StringBuilder();
			tmpStringBuilder.Append("{");
			tmpStringBuilder.Append("material_Id").Append(":").Append(material_Id.ToString()).Append(", ");
			tmpStringBuilder.Append("offset").Append(":").Append(offset.ToString()).Append(", ");
			tmpStringBuilder.Append("score").Append(":").Append(score.ToString()).Append(", ");
			tmpStringBuilder.Append("}");
			return tmpStringBuilder.ToString();
		}
	}
}
