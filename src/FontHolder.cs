namespace DalraVel
{
	/// <summary>
	/// A holder of a font (a FontWrapper).
	/// </summary>
	public class FontHolder : ResourceHolder
	{
	}
}
