namespace DalraVel
{
	/// <summary>
	/// What a page is made of.
	/// </summary>
	public class PageSpec
	{
	}
}
