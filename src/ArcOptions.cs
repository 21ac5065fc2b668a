namespace DalraVel
{
	/// <summary>
	/// A slider's input: what it sets (Kind), its range, start, snap and value, and whether the finger still
	/// moves it (IsTracking).
	/// </summary>
	public class ArcOptions
	{
		public FlipMode Kind;
		public bool IsTracking;
		public double Value;
		public double Minimum;
		public double Maximum;
		public double Start;
		public double Snap;
	}
}
