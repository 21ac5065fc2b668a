namespace DalraVel
{
	/// <summary>
	/// A holder of a filter resource.
	/// </summary>
	public class FilterHolder : ResourceHolder
	{
	}
}
