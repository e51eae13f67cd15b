/*
 * Reads one stream byte as a flag: only 1 gives true, so -1 past the end gives false.
 */
namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for BoolParam.
	/// </summary>
	public class BoolParam : Param
	{
		private bool val;
		public BoolParam(ByteStream stream)
		{
			int value = stream.NextValue;
			if(value==1)
				val=true;
			else
				val = false;
		}

		public override string ToString()
		{
			return val.ToString();
		}
	}
}
