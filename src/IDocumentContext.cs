namespace DalraVel
{
	/// <summary>
	/// What the rows of a list share: the least width of a row and the widest row seen.
	/// </summary>
	public class IDocumentContext
	{
		public double MinimumWidth { get; set; }
		public double MaxWidth { get; set; }
	}
}
