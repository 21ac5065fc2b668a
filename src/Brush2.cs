namespace DalraVel
{
	/// <summary>
	/// An opaque colour by its red, green and blue parts (0 to 255).
	/// </summary>
	public class Brush2
	{
		public int r;
		public int g;
		public int b;

		public Brush2()
		{
		}

		public Brush2(int r, int g, int b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		// 001 widgets:
		/// <summary>
		/// Two shades of a colour: a darker one (three quarters) and a lighter one (halfway to white).
		/// </summary>
		public static System.Collections.Generic.List<Brush2> Shades(Brush2 color)
		{
			return new System.Collections.Generic.List<Brush2>
			{
				new Brush2(color.r * 3 / 4, color.g * 3 / 4, color.b * 3 / 4),
				new Brush2((color.r + 255) / 2, (color.g + 255) / 2, (color.b + 255) / 2),
			};
		}

		/// <summary>
		/// Black on a light colour, white on a dark one.
		/// </summary>
		public static Brush2 Contrast(Brush2 color)
		{
			return 0.299 * color.r + 0.587 * color.g + 0.114 * color.b > 128 ? new Brush2(0, 0, 0) : new Brush2(255, 255, 255);
		}
	}
}
