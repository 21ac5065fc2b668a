namespace DalraVel
{
	/// <summary>
	/// A media file: the file, the storage choice that holds it and its media kind.
	/// </summary>
	public class ContentSource : FileItem
	{
		public ResponseEntry Storage;
		public MediaKind Kind;

		// 001 widgets:
		public string DocumentName;
		public double StartPosition;
		public bool HasError;

		// ExportTest: the code of the source.
		public string Code;
	}
}
