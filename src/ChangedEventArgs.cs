using System;

namespace DalraVel
{
	/// <summary>
	/// A change made on a control: what it sets, and its value.
	/// </summary>
	public class ChangedEventArgs : EventArgs
	{
		public FlipMode Kind;
		public FlipMode Mode;
		public double Value;
	}
}
