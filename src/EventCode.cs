namespace DalraVel
{
	/// <summary>
	/// The codes of a control's input.
	/// </summary>
	public enum EventCode
	{
		ikp,
		mkp,
		// ExportTest: the start and end events of a temporary source.
		Q0,
		Q1,
		Q3,
		Q4,
	}
}
