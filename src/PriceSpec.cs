namespace DalraVel
{
	/// <summary>
	/// The state a scene screen enters or leaves: its code (Progress restarts the screen's countdown), and
	/// gmhn, which keeps the countdown going when the state is left.
	/// </summary>
	public class PriceSpec : IDirtyState
	{
		public bool gmhn;
	}
}
