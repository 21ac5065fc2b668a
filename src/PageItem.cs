namespace DalraVel
{
	/// <summary>
	/// A price level as a row of a list: its value and how it is written.
	/// </summary>
	public class PageItem : IDocumentItem
	{
		public decimal Value;
		public MediaKind Format;
		public int Index { get; set; }
		public NodeKind2 Kind { get; set; }
		public string Name { get; set; }
		public bool IsFolder { get; set; }
		public bool IsSelected { get; set; }
		public bool IsHighlighted { get; set; }
		public bool IsMarked { get; set; }
		public int Quantity { get; set; }

		// ExportTest: a price level's amount and code.
		public decimal Amount;
		public string Code;
	}
}
