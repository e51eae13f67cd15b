/*
 * Reads two bytes, low byte first, printed as one decimal number: 0x34 then 0x12 gives 4660.
 */
namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for Word2Param.
	/// </summary>
	public class Word2Param : Param
	{
		private int val1, val2;

		public Word2Param(ByteStream stream)
		{
			val1 = stream.NextValue;
			val2 = stream.NextValue;
		}


		public override string ToString()
		{
			return ((val2*0x0100)+val1).ToString();
		}
	}
}
