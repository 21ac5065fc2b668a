namespace DalraVel
{
	/// <summary>
	/// A crew entry of the results screen: its standing (lcpn) and its record (bmr).
	/// </summary>
	public class dgnm
	{
		public CrewStanding lcpn { get; set; } = new CrewStanding();
		public CrewRecord bmr { get; set; } = new CrewRecord();
	}
}
