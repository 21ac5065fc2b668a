namespace DalraVel
{
	/// <summary>
	/// The place of the location marker: Origin is where it starts (Reset puts it back there), each Step moves it
	/// a quarter of a marker to the right.
	/// </summary>
	public static class MapState
	{
		private static Point origin = new Point();

		public static Point Position { get; private set; } = new Point();

		public static Point Origin
		{
			get { return origin; }
			set
			{
				origin = value;
				Position = value.Clone();
			}
		}

		public static void Reset()
		{
			Position = origin.Clone();
		}

		public static void Step()
		{
			Position = new Point(Position.X + ContentLoaders.MarkerSize / 4, Position.Y);
		}

		// ConnectionTest: a count (lnmp) that bfrp sets back to zero and gcd raises, and a list of points (fphn).
		public static int lnmp;
		public static System.Collections.Generic.List<Point> fphn = new System.Collections.Generic.List<Point>();

		public static void bfrp()
		{
			lnmp = 0;
		}

		public static void gcd()
		{
			lnmp++;
		}
	}
}
