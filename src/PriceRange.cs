namespace DalraVel
{
	/// <summary>
	/// An instrument traded within a range; the order form's title shows where in the range it stands.
	/// </summary>
	public class PriceRange : Instrument
	{
		public ProgressInfo Bounds { get; set; }
	}
}
