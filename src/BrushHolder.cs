namespace DalraVel
{
	/// <summary>
	/// A holder of a brush resource.
	/// </summary>
	public class BrushHolder : ResourceHolder
	{
	}
}
