namespace DalraVel
{
	/// <summary>
	/// The open and done counts of a source's entries.
	/// </summary>
	public class ItemStats
	{
		public int OpenCount { get; set; }
		public int DoneCount { get; set; }
	}
}
