/*
 * Cursor over a byte array that hands out one byte at a time; past the end it keeps returning -1
 * without advancing.
 */
namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for ByteStream.
	/// </summary>
	public class ByteStream
	{
		private int pos;
		private byte[] stream;

		public ByteStream(byte[] stream)
		{
			this.stream = stream;
			pos=0;
		}

		public void Reset()
		{
			pos=0;
		}

		public int NextValue
		{
			get
			{
				if(pos>=stream.Length)
					return -1;
				int val = stream[pos];
				pos++;
				return val;
			}

		}

		public Param.Types NextType
		{
			get
			{
				return (Param.Types) NextValue;
			}
		}

	}
}
