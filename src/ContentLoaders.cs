namespace DalraVel
{
	/// <summary>
	/// The app's static hub of settings, texts, icons and durations.
	/// </summary>
	public static class ContentLoaders
	{
		/// <summary>
		/// Whether the loaders run; with them stopped or with no text table loaded (Count 0), nothing
		/// counts as active and no widget animates.
		/// </summary>
		public static bool IsActive = true;

		/// <summary>
		/// The number of text tables loaded: the one that Strings gives.
		/// </summary>
		public static int Count
		{
			get { return Strings == null ? 0 : 1; }
		}

		/// <summary>
		/// The text table that the app looks its texts up in: the model's, chosen by the language
		/// setting when the session starts.
		/// </summary>
		public static ITextTransformer Strings
		{
			get { return SessionState.Texts; }
		}

		/// <summary>
		/// The length of a widget animation (Android's default).
		/// </summary>
		public static double DurationMs = 300;

		/// <summary>
		/// The side of an image cell that is given no size.
		/// </summary>
		public static double DefaultSize = 48;

		/// <summary>
		/// The folder of the icon theme inside Icons/, with its trailing slash; empty for the plain icons.
		/// </summary>
		public static string IconTheme = "";

		/// <summary>
		/// The icon shown for a file that gives no picture: the file icon of the file rows.
		/// </summary>
		public static string GetDefaultIcon()
		{
			return "dcdn.png";
		}

		// 001 widgets:
		public static System.IO.SeekOrigin ToSeekOrigin(StreamOrigin origin)
		{
			return origin == StreamOrigin.Begin ? System.IO.SeekOrigin.Begin : origin == StreamOrigin.End ? System.IO.SeekOrigin.End : System.IO.SeekOrigin.Current;
		}

		/// <summary>
		/// Turns documents into pages for the browser.
		/// </summary>
		public static ComManager ComManager = new ComManager();
	}
}
