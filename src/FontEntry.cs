namespace DalraVel
{
	/// <summary>
	/// A font of the font list: its asset path and name, its kind, and whether it is the system default.
	/// </summary>
	public class FontEntry
	{
		public string FilePath;
		public string Name;
		public bool is_ttf;
		public bool is_otf;
		public bool is_default;
	}
}
