namespace DalraVel
{
	/// <summary>
	/// What the file rows of a list share.
	/// </summary>
	public class FileContext : IDocumentContext
	{
		public double MinimumWidth { get; set; }
		public double MaxWidth { get; set; }
	}
}
