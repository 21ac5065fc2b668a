namespace DalraVel
{
	/// <summary>
	/// A control of a screen that holds a value (a field, a slider, a checked entry).
	/// </summary>
	public class NumericValue : ListItem
	{
		public double Value { get; set; }
		public bool gmhn { get; set; }
		public int SelectedIndex { get; set; }
	}
}
