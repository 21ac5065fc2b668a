namespace DalraVel
{
	/// <summary>
	/// The source of a line element.
	/// </summary>
	public class Brush : ElementSource
	{
	}
}
