namespace DalraVel
{
	/// <summary>
	/// The model of a timeline of a schedule.
	/// </summary>
	public class TimelineModel
	{
	}
}
