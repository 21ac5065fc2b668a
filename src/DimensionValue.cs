namespace DalraVel
{
	/// <summary>
	/// A value entry of the list screen (the Frequencies list), shown in its group's format.
	/// </summary>
	public class DimensionValue : ListItem2
	{
		public decimal Value { get; set; }
		public string Format { get; set; }
	}
}
