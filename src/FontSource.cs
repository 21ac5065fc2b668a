namespace DalraVel
{
	/// <summary>
	/// The source of a font.
	/// </summary>
	public class FontSource
	{
	}
}
