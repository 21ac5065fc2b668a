namespace DalraVel
{
	/// <summary>
	/// Turns a named colour into its brush. The text and overlay roles are black, the neutral and grid
	/// roles gray, the accent blue with white text on it.
	/// </summary>
	public static class ColorConverter
	{
		public static Brush2 GetColor(NamedColor color)
		{
			switch (color)
			{
				case NamedColor.White:
				case NamedColor.AccentText:
					return new Brush2(255, 255, 255);
				case NamedColor.Gray:
				case NamedColor.Neutral:
				case NamedColor.grid:
					return new Brush2(128, 128, 128);
				case NamedColor.Red:
					return new Brush2(255, 0, 0);
				case NamedColor.Blue:
				case NamedColor.Accent:
					return new Brush2(0, 0, 255);
				case NamedColor.Yellow:
					return new Brush2(255, 255, 0);
				default:
					return new Brush2(0, 0, 0);
			}
		}

		// ConnectionTest: a colour's components as text, in ColorPalette.ToRgbString's form.
		public static string cccp(NamedColor color)
		{
			var brush = GetColor(color);
			return string.Format("mbfn({0},{1},{2})", brush.r, brush.g, brush.b);
		}
	}
}
