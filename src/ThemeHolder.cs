namespace DalraVel
{
	/// <summary>
	/// A holder of a theme resource.
	/// </summary>
	public class ThemeHolder : ResourceHolder
	{
	}
}
