namespace DalraVel
{
	/// <summary>
	/// A file by its name inside its storage folder.
	/// </summary>
	public class FileItem
	{
		public string FileName;
	}
}
