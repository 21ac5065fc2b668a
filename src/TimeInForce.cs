namespace DalraVel
{
	/// <summary>
	/// How a pane keeps its size: Fixed writes back the size its items take; the others take the size that
	/// the screen computes for them.
	/// </summary>
	public enum TimeInForce
	{
		Day,
		Fixed,
		GoodTillCancel,
		ImmediateOrCancel,
		Session,
		N,
		frn,
		grn,
		hrn,
		irn,
		jrn,
	}
}
