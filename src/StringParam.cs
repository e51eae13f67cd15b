/*
 * Reads a length byte then that many bytes as characters; length 0 or -1 leaves the text null.
 */
namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for StringParam.
	/// </summary>
	public class StringParam : Param
	{
		string val;

		public StringParam(ByteStream stream)
		{
			int len = stream.NextValue;
			for (int i = 0; i < len; i++) {
				val = val + (char)stream.NextValue;
			}
		}

		public override string ToString()
		{
			return val;
		}
	}
}
