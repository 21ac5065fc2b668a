namespace DalraVel
{
	/// <summary>
	/// A holder of a color resource.
	/// </summary>
	public class ColorHolder : ResourceHolder
	{
	}
}
