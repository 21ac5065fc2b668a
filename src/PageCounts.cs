namespace DalraVel
{
	/// <summary>
	/// The counts of a page.
	/// </summary>
	public class PageCounts
	{
	}
}
