namespace DalraVel
{
	/// <summary>
	/// A source of the remote panel: its id, title, count of items, whether it is enabled and whether it is the
	/// main one.
	/// </summary>
	public class SourceItem
	{
		public string Id;
		public string Title;
		public int Counter;
		public bool IsEnabled = true;
		public bool IsMain;
	}
}
