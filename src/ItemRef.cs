namespace DalraVel
{
	/// <summary>
	/// A coded entry of the list screen, sorted by code or by its sort index.
	/// </summary>
	public class ItemRef : ListItem2
	{
		public string Code { get; set; }
		public int SortIndex { get; set; }
		public ListMode Mode { get; set; }
	}
}
