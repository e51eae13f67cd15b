namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for Param.
	/// </summary>
	public class Param
	{
		public Param()
		{
		}


		/// <summary>
		/// Placeholder for an unrecognised type tag; its text carries no value from the stream.
		/// </summary>
		public override string ToString()
		{
			return "ParamClassUsed";
		}

		public enum Types : int { Byte=1,Word=2, Word2=3, DWord=4, Bool=10, String=20 };
	}
}
