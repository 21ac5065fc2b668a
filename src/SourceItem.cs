namespace DalraVel
{
	/// <summary>
	/// A source that a controller shows (SyncControllerBase.Model): its title and its layout; as a source of
	/// the remote panel also its id, count of items, whether it is enabled and whether it is the main one.
	/// </summary>
	public class SourceItem
	{
		public string Id;
		public string Title { get; set; }
		public SourceLayout rrh { get; set; } = new SourceLayout();
		public int Counter;
		public bool IsEnabled = true;
		public bool IsMain;
		// ChartOrderManager: a source whose count the menu's link list does not show.
		public bool IsHidden;
	}
}
