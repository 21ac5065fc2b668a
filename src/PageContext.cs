namespace DalraVel
{
	/// <summary>
	/// What the price rows of a list share.
	/// </summary>
	public class PageContext : IDocumentContext
	{
	}
}
