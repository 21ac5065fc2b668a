namespace DalraVel
{
	/// <summary>
	/// An entry of the mode catalogue: its name and the name shown for it.
	/// </summary>
	public class ModeEntry
	{
		public string Name { get; set; }
		public string DisplayName { get; set; }
	}
}
