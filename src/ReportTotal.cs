namespace DalraVel
{
	/// <summary>
	/// The text of the results screen's total row.
	/// </summary>
	public class ReportTotal
	{
		public string lhhp;
	}
}
