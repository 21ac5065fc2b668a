namespace DalraVel
{
	/// <summary>
	/// How an effect is set up: its range (start, minimum, maximum) and its button mode.
	/// </summary>
	public class SetupInfo
	{
		public class ParameterSet
		{
			public double Start;
			public double Minimum;
			public double Maximum;
		}

		public ParameterSet Parameters = new ParameterSet();
		public ButtonState Mode;
		public ButtonState State;
		// ChartOrderManager: how the effect runs (an inverted dial reverses it).
		public Easing Easing;
	}
}
