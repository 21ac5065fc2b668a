namespace DalraVel
{
	/// <summary>
	/// The description of a scene: a debug item with its page, and the element placed on it (its colour and
	/// frame), which a drag moves and a commit keeps only when it lies inside the area.
	/// </summary>
	public class SceneDescription : DebugItem
	{
		public string ColorName = "White";
		/// <summary>
		/// What playback does at the end of the scene's page.
		/// </summary>
		public ScrollEndMode EndMode;
		private Point grab = new Point();

		/// <summary>
		/// Takes the element at the point: later moves keep the point where it was taken.
		/// </summary>
		public void BringToFront(Point point)
		{
			grab = new Point(point.X - Layout.Frame.Location.X, point.Y - Layout.Frame.Location.Y);
		}

		public void MoveTo(Point point, Size area)
		{
			Layout.Frame.Location = new Point(point.X - grab.X, point.Y - grab.Y);
		}

		/// <summary>
		/// True when the element lies wholly inside the area.
		/// </summary>
		public bool TryCommit(Size area)
		{
			var frame = Layout.Frame;
			return frame.Location.X >= 0 && frame.Location.Y >= 0 && frame.Location.X + frame.Size.Width <= area.Width && frame.Location.Y + frame.Size.Height <= area.Height;
		}

		// ChartOrderManager: which of its switches a switch menu enables.
		public bool IsPrimary;
		public bool IsReversed;
	}
}
