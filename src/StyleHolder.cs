namespace DalraVel
{
	/// <summary>
	/// A holder of a style resource.
	/// </summary>
	public class StyleHolder : ResourceHolder
	{
	}
}
