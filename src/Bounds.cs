namespace DalraVel
{
	/// <summary>
	/// A rectangle: its top-left Location and its Size, both changeable in place.
	/// </summary>
	public class Bounds
	{
		public Point Location;
		public Size Size;

		public Bounds() : this(0, 0, 0, 0)
		{
		}

		public Bounds(double x, double y, double width, double height)
		{
			Location = new Point(x, y);
			Size = new Size(width, height);
		}

		// 001 widgets:
		public double Left { get { return Location.X; } }
		public double Top { get { return Location.Y; } }
		public double Width { get { return Size.Width; } }
		public double Height { get { return Size.Height; } }
		public InputEvent Orientation;
		// ChartOrderManager: the width to height of the area it was taken from.
		public double Aspect;
		// ExportTest: the input that acts on the bounds, and the rectangle they are limited to.
		public InputEvent Trigger;
		public Bounds Limit;
	}
}
