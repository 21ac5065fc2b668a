namespace DalraVel
{
	/// <summary>
	/// A source that a controller shows (SyncControllerBase.Model): its title and its layout.
	/// </summary>
	public class SourceItem
	{
		public string Title { get; set; }
		public SourceLayout rrh { get; set; } = new SourceLayout();
	}
}
