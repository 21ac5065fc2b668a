namespace DalraVel
{
	/// <summary>
	/// The source of a path element.
	/// </summary>
	public class PathSource : ElementSource
	{
	}
}
