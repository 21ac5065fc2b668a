namespace DalraVel
{
	/// <summary>
	/// The code of an input or a control: what it acts on (progress, animation, undo and redo, the primary and
	/// secondary action, a range's ends, a scale, level, offset or step) or the gesture that raised it.
	/// </summary>
	public enum EventCode
	{
		None,
		Progress,
		Animate,
		Undo,
		Redo,
		Primary,
		Secondary,
		RangeLow,
		RangeHigh,
		Scale,
		Level,
		Offset,
		Step,
		Tap,
		Hold,
		Drag,
		Q0,
		Q1,
		Q3,
		Q4,
		ikp,
		mkp,
	}
}
