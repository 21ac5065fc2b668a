namespace DalraVel
{
	/// <summary>
	/// The model of a schedule.
	/// </summary>
	public class ScheduleModel
	{
	}
}
