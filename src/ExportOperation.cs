namespace DalraVel
{
	/// <summary>
	/// An export of a schedule's timelines, which TypeMapFactory creates.
	/// </summary>
	public class ExportOperation
	{
	}
}
