namespace DalraVel
{
	/// <summary>
	/// A page of a schedule: a timeline that holds others.
	/// </summary>
	public class PageModel : TimelineModel
	{
	}
}
