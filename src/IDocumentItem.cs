namespace DalraVel
{
	/// <summary>
	/// An item shown as a row: its place and kind, its name, and its marks.
	/// </summary>
	public interface IDocumentItem
	{
		int Index { get; set; }
		NodeKind2 Kind { get; set; }
		string Name { get; set; }
		bool IsFolder { get; }
		bool IsSelected { get; set; }
		bool IsHighlighted { get; set; }
		bool IsMarked { get; set; }
		int Quantity { get; set; }
	}
}
