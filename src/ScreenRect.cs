namespace DalraVel
{
	/// <summary>
	/// A rectangle of the screen: its offset, its size and its corner points.
	/// </summary>
	public class ScreenRect
	{
		public ScreenRect()
		{
			Offset = new Point();
			Points = new ScreenLayout();
		}

		public ScreenRect(int x, int y, int w, int h) : this()
		{
			Offset = new Point(x, y);
			Width = w;
			Height = h;
			Points.AddRange(new[] { new Point(x, y), new Point(x + w, y), new Point(x + w, y + h), new Point(x, y + h) });
		}

		public Point Offset { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public ScreenLayout Points { get; private set; }
	}
}
