namespace DalraVel
{
	/// <summary>
	/// A page of a schedule: a timeline that holds others.
	/// </summary>
	public class PageModel : TimelineModel
	{
		// ExportTest: a page's title and header.
		public string Title;
		public HeaderSpec Header;
	}
}
