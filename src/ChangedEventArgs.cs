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
		// ScreenBase (as InputEvent2): the code an input comes with (Undo or Redo); its own code is Mode.
		public FlipMode chbn;

		public ChangedEventArgs()
		{
		}

		// ConnectionTest (as InputEvent2): its two codes and a value.
		public ChangedEventArgs(FlipMode first, FlipMode second, int value)
		{
			Kind = first;
			Mode = second;
			Value = value;
		}
	}
}
