namespace DalraVel
{
	/// <summary>
	/// The colours of the app's look for a display format, light or dark: the accent, and the light and dark
	/// colours that text takes on a dark or a light ground.
	/// </summary>
	public class Theme
	{
		public DisplayFormat Format;
		public bool IsDark;
		public Brush2 AccentColor = new Brush2(0, 120, 215);
		public Brush2 LightColor = new Brush2(255, 255, 255);
		public Brush2 DarkColor = new Brush2(0, 0, 0);
		public Brush2 mpqm = new Brush2(32, 32, 32);
		public Brush2 lpqm = new Brush2(240, 240, 240);
		// ScreenBase: the border of a scene's backdrop.
		public Brush2 pmqm = new Brush2(128, 128, 128);

		public Theme(DisplayFormat format, bool dark)
		{
			Format = format;
			IsDark = dark;
		}
	}
}
