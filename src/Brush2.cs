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
	}
}
