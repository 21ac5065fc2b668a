using System.Collections.Generic;
using System.Linq;

namespace DalraVel
{
	/// <summary>
	/// The points of a layout within its bounds.
	/// </summary>
	public class ScreenLayout : List<Point>
	{
		private ScreenRect bounds;

		public ScreenRect Bounds
		{
			get { return bounds ?? (bounds = new ScreenRect()); }
			set { bounds = value; }
		}

		/// <summary>
		/// A copy of each point.
		/// </summary>
		public ScreenLayout Copy()
		{
			ScreenLayout copy = new ScreenLayout();
			copy.AddRange(this.Select(p => p.Clone()));
			return copy;
		}
	}
}
