namespace DalraVel
{
	/// <summary>
	/// A slider row from Minimum to Maximum; FindRangeItem finds it by Status Code105.
	/// </summary>
	public class RangeItem : EntityBase
	{
		public int Rank;
		public double Minimum;
		public double Maximum;
		public double Step;
		public FlagKind Mode;
		public string Format;

		public RangeItem()
		{
			Status = ResultCode.Code105;
		}
	}
}
