namespace DalraVel
{
	/// <summary>
	/// A slider's input, on top of an item's state (its Mode is what it sets): its range, start, snap and value,
	/// whether the finger still moves it (IsTracking), whether its length follows the app's (rmb), whether it
	/// shows its kind's icon (mfrn) and its value (bfrn), and dhfp as its callers set it.
	/// </summary>
	public class ArcOptions : IDirtyState
	{
		public bool IsTracking;
		public double Value;
		public double Minimum;
		public double Maximum;
		public double Start;
		public bool Snap;
		public bool rmb;
		public bool mfrn;
		public bool bfrn;
		public bool dhfp;
		// ScreenBase (as the state a screen enters or leaves, Mode its code): gmhn keeps the countdown going when it is left.
		public bool gmhn;
	}
}
