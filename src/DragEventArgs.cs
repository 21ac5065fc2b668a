using System;

namespace DalraVel
{
	/// <summary>
	/// One step of a drag: the move since the last step and a speed factor.
	/// </summary>
	public class DragEventArgs : EventArgs
	{
		public double DeltaX;
		public double DeltaY;
		public double Factor;

		public DragEventArgs(double deltaX, double deltaY, double factor)
		{
			DeltaX = deltaX;
			DeltaY = deltaY;
			Factor = factor;
		}

		// 001 widgets: the widget dragged and where the finger is now (screen coordinates).
		public object Item;
		public Point Position;
	}
}
