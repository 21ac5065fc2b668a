namespace DalraVel
{
	/// <summary>
	/// The counts that the options panel's navigation and direction choices follow.
	/// </summary>
	public class ReadingSummary
	{
		public int qfdm { get; set; }
		public int bhdm { get; set; }
		public int pfdm { get; set; }
	}
}
