namespace DalraVel
{
	/// <summary>
	/// An image source made for a moment, such as the picture of a chart turned to a new orientation.
	/// </summary>
	public class TempSource : DataSource
	{
		// ExportTest: the events that start and end the source.
		public EventCode StartEvent;
		public EventCode EndEvent;
	}
}
