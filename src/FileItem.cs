namespace DalraVel
{
	/// <summary>
	/// A file by its name inside its storage folder.
	/// </summary>
	public class FileItem : IDocumentItem
	{
		public string FileName;

		// 001 widgets: a file as a row of a list, by its full path.
		public string Path;
		public int Index { get; set; }
		public NodeKind2 Kind { get; set; }
		public string Name { get; set; }
		public bool IsFolder { get; set; }
		public bool IsSelected { get; set; }
		public bool IsHighlighted { get; set; }
		public bool IsMarked { get; set; }
		public int Quantity { get; set; }
	}
}
