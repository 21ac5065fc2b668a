namespace DalraVel
{
	/// <summary>
	/// The source of a font.
	/// </summary>
	public class FontSource
	{
		// ExportTest: where the font is shown, and its text size.
		public Bounds Region = new Bounds();
		public double TextSize;
	}
}
