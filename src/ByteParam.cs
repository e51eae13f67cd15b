namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for ByteParam.
	/// </summary>
	public class ByteParam : Param
	{
		private int val;

		/// <summary>
		/// One stream byte, 0 to 255, or -1 past the end.
		/// </summary>
		public ByteParam(ByteStream stream)
		{
			val = stream.NextValue;
		}


		public override string ToString()
		{
			return val.ToString();
		}
	}
}
