namespace DalraVel
{
	/// <summary>
	/// What the rows of a list share: the least width of a row and the widest row seen.
	/// </summary>
	public interface IDocumentContext
	{
		double MinimumWidth { get; }
		double MaxWidth { get; set; }
	}
}
