namespace DalraVel
{
	/// <summary>
	/// The kinds of menus, items and ranges of the menu, the fit modes of the help page (HFIT, SFIT, WFIT, XX),
	/// the writing direction (RightToLeft) and the answer orders of the screens.
	/// </summary>
	public enum OrderKind
	{
		// Answered is 0: a screen's unset answer order (HostContext.dbhp, 002) is Answered.
		Answered,
		None,
		AreaSelect,
		BestPath,
		Bid,
		BorderMenu,
		ConfirmMenu,
		Deal,
		GroupMenu,
		HFIT,
		InfoMenu,
		InfoToggle,
		LevelMenu,
		LevelRange,
		LinkList,
		LinkMenu,
		MarkSelect,
		NegativeItem,
		OffsetMenu,
		OffsetRange,
		PositiveItem,
		PrimarySeries,
		PrimarySeriesMenu,
		RateMenu,
		RateRange,
		RightToLeft,
		SFIT,
		SecondarySeries,
		SecondarySeriesMenu,
		SizeMenu,
		SizeRange,
		StatusHint,
		StatusItem,
		StatusMenu,
		WFIT,
		XX,
		plgp,
	}
}
