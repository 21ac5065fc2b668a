namespace DalraVel
{
	/// <summary>
	/// A rank entry of the results screen: its id, its text, whether it is open, and which crew members
	/// it marks.
	/// </summary>
	public class ETU
	{
		public string cqcp { get; set; }
		public string flqn { get; set; }
		public bool lfl { get; set; }
		public bool glnm { get; set; }
		public bool rnnm { get; set; }

		/// <summary>
		/// Closes the entry.
		/// </summary>
		public void bblm()
		{
			lfl = false;
		}
	}
}
