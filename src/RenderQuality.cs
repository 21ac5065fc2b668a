namespace DalraVel
{
	/// <summary>
	/// How an image source is drawn; Line draws it as a thin strip.
	/// </summary>
	public enum RenderQuality
	{
		Normal,
		Line,
		High,
		// 001 widgets: how a toolbar command shows its state.
		toggle,
		check,
		switched,
		option,
		// ChartOrderManager: the role of a menu entry's data (switches, a caption, a live entry).
		Switch,
		SwitchFirst,
		SwitchBoth,
		SwitchEither,
		Caption,
		Live,
		// SearchTest:
		Medium,
		Highest,
		// ExportTest: the qualities of a schedule's and a panel's headers and sources.
		Q0,
		Q1,
		Q2,
		Q3,
		Q4,
		Q5,
		Q6,
		Q7,
		Q8,
		Q9,
		Q10,
		Q11,
		Q12,
		Q13,
		Q14,
		Q15,
		Q20,
	}
}
