namespace DalraVel
{
	/// <summary>
	/// What the file rows of a list share.
	/// </summary>
	public class FileContext : IDocumentContext
	{
	}
}
