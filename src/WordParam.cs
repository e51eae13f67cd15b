/*
 * Reads two bytes and prints them as separate decimals joined by a dot: 2 then 5 gives 2.5.
 */
namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for WordParam.
	/// </summary>
	public class WordParam : Param
	{
		private int val1, val2;

		public WordParam(ByteStream stream)
		{
			val1 = stream.NextValue;
			val2 = stream.NextValue;
		}


		public override string ToString()
		{
			return val1.ToString()+"."+val2.ToString();
		}
	}
}
