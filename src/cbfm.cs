namespace DalraVel
{
	/// <summary>
	/// The results screen's stage label with its two values.
	/// </summary>
	public class cbfm : LabelItem
	{
		public double ddmn { get; set; }
		public double nffm { get; set; }
	}
}
