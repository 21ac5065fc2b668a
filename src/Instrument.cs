namespace DalraVel
{
	/// <summary>
	/// What an order form trades (TradeSession.Instrument): its name and the three flags it allows.
	/// </summary>
	public class Instrument
	{
		public string Name { get; set; }
		public bool FirstEnabled { get; set; }
		public bool SecondEnabled { get; set; }
		public bool ThirdEnabled { get; set; }
	}
}
