using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A scene built as a figure: it starts at a point (MoveTo), takes rectangles, and is closed.
	/// </summary>
	public class SceneBuilder : SceneDescription
	{
		public Point Start = new Point();
		public List<Bounds> Rectangles = new List<Bounds>();
		public bool IsClosed;

		public void MoveTo(Point point)
		{
			Start = point;
		}

		public void AddRectangle(Point location, Size size)
		{
			Rectangles.Add(new Bounds(location.X, location.Y, size.Width, size.Height));
		}

		public void Close()
		{
			IsClosed = true;
		}
	}
}
