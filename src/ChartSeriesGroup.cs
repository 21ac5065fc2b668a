namespace DalraVel
{
	/// <summary>
	/// A dial widget of three values (primary, secondary, tertiary), its model, value and angle; the members
	/// that build and drag it come with the widgets that create it.
	/// </summary>
	public class ChartSeriesGroup : HybridViewBase
	{
		public double PrimaryValue { get; set; }
		public double SecondaryValue { get; set; }
		public double TertiaryValue { get; set; }
		public bool IsInverted { get; set; }
		public object Model { get; set; }
		public double Value { get; set; }
		public double Angle { get; set; }
	}
}
