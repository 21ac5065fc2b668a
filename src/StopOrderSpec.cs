namespace DalraVel
{
	/// <summary>
	/// The options of a range control: a slider's options.
	/// </summary>
	public class StopOrderSpec : ArcOptions
	{
		// SearchTest: the step of its value.
		public double Step;
	}
}
