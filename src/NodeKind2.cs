namespace DalraVel
{
	/// <summary>
	/// The lists of the page panel: orders, price levels, the tape, and time and sales.
	/// </summary>
	public enum NodeKind2
	{
		_0,
		Orders,
		PriceLevels,
		_2,
		Tape,
		TimeSales,
	}
}
