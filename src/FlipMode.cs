namespace DalraVel
{
	public enum FlipMode
	{
		None,
		Vertical,
		// 001 widgets: what a control sets (scroll position, font scale, menu, level, amount, rate, offset, the
		// two effects) and the formats of a slider's value (time, time span, percentage, integer).
		ScrollPosition,
		FontScale,
		Menu,
		Level,
		Amount,
		Rate,
		Offset,
		FirstEffect,
		SecondEffect,
		agTxtTime,
		agTxtTimeSpan,
		agTxtPercentage,
		agTxtInteger,
		// ChartOrderManager: what the menu's sliders and dials set (the cell size, the rate, the two effects, a range's low and high level).
		Scale,
		Step,
		Primary,
		Secondary,
		RangeLow,
		RangeHigh,
		// ConnectionTest: the codes of an input it builds (as EventCode).
		ikp,
		mkp,
		// ScreenBase (as EventCode): the codes of a state it enters or leaves and of an input it takes (progress,
		// animate, and the undo and redo that an animate input comes with); SearchTest's and hlfm's gestures and quarters.
		Progress,
		Animate,
		Undo,
		Redo,
		Tap,
		Hold,
		Drag,
		Q0,
		Q1,
		Q3,
		Q4,
	}
}
