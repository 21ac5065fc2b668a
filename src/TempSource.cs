namespace DalraVel
{
	/// <summary>
	/// An image source made for a moment, such as the picture of a chart turned to a new orientation.
	/// </summary>
	public class TempSource : DataSource
	{
	}
}
