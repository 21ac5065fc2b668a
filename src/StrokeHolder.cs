namespace DalraVel
{
	/// <summary>
	/// A holder of a stroke resource.
	/// </summary>
	public class StrokeHolder : ResourceHolder
	{
	}
}
