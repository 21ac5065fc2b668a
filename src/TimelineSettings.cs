namespace DalraVel
{
	/// <summary>
	/// The settings of a timeline.
	/// </summary>
	public class TimelineSettings
	{
	}
}
