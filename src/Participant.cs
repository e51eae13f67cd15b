namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for Participant.
	/// </summary>
	public class Participant
	{
		private Param[] param;
		/// <summary>
		/// Holds one typed value per bus parameter name.
		/// </summary>
		public Participant()
		{
		}
		public Param[] Params
		{
			get
			{
				return param;
			}
			set
			{
				param = value;
			}
		}
	}
}
