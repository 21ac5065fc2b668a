namespace DalraVel
{
	/// <summary>
	/// The kind of a value control of a screen (fields, lists, rows), by which the screen rules find it
	/// (LayoutHost.GetNumeric, GetItem, GetCombo, GetAction).
	/// </summary>
	public enum ControlKind
	{
		none,
		BuyQuantity, CommandGroup, Delay, Discount, Footer, FplmList, Frame, HeaderCommand,
		InputLinkingLabels, LimitPrice, ListBoxCorrectChoice, ListBoxSuggestProposeChoice,
		ListBoxSuggestionList, LplmList, Margin, Mode, ModeIconAlternate, ModeIconDefault, NameList,
		OptionList, OutputCommand, PenThickness, Progress, Range, ReisuMathBrowse, ReisuMathMax, Repeat,
		SegmentThreshold, SelectionBar, SellQuantity, Status, Title, Toolbar, cb, codriverRefreshStr,
		copilotRefreshStr, dqTime, dqTimeDifferenceInteger, driverPenaltiesVal, dtn, etm, ft,
		gridPositionTime, lb, lh, ln, otherCompetitorsCount, pgTime, presenceTime, priority,
		progress, ranksCount, roworank, sd, showIfZero, totalTime, warningsTime
	}
}
