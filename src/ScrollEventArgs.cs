using System;

namespace DalraVel
{
	/// <summary>
	/// A scroll report: IsStopped is true once the scrolling has settled.
	/// </summary>
	public class ScrollEventArgs : EventArgs
	{
		public bool IsStopped;

		public ScrollEventArgs(bool isStopped)
		{
			IsStopped = isStopped;
		}
	}
}
