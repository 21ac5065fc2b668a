namespace DalraVel
{
	/// <summary>
	/// A competitor line of the results screen: its id, its text and whether it is selected.
	/// </summary>
	public class ZUU
	{
		public string cqcp { get; set; }
		public string flqn { get; set; }
		public bool lfl { get; set; }
	}
}
