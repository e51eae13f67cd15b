/*
 * Consumes four stream bytes so the next parameter starts after them; its text is a fixed marker,
 * not the value.
 */
namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for DWordParam.
	/// </summary>
	public class DWordParam : Param
	{
		private int val1, val2, val3, val4;
		public DWordParam(ByteStream stream)
		{
			val1 = stream.NextValue;
			val2 = stream.NextValue;
			val3 = stream.NextValue;
			val4 = stream.NextValue;
		}

		public override string ToString()
		{
			return "DWordParamClassUsed";
		}
	}
}
