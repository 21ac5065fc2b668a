namespace DalraVel
{
	/// <summary>
	/// The model of a timeline of a schedule.
	/// </summary>
	public class TimelineModel
	{
		// ExportTest: the media kind of the timeline.
		public MediaKind Kind;
	}
}
