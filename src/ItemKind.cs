namespace DalraVel
{
	/// <summary>
	/// The kind of a layout cell (LayoutOptions.Align), of a main-menu entry (ListItem3.Kind) and of an
	/// options-panel entry (ControlItem.frgm). The class of the same name in the global namespace is the
	/// list screen's keyed entry.
	/// </summary>
	public enum ItemKind
	{
		None, Default,
		// Main menu (ActionDispatcher): actions, the groups of the menu, values and attributes.
		Connect, Disconnect, Home, Reset, Pause, Reload, ReloadAll, Back, Refresh, ToggleOption,
		Navigation, PresetGroup, FilterGroup, ModeGroup, Adjustment, Rate, Level, LevelValue, CommandOn,
		CommandOff, KeepSelection, ShowAll,
		Period1, Period2, Period3, Period4, Period5, Period6, Period7, Period8, Period9, Period10,
		Period11, Period12, Period13, Period14, Period15, Period16, Period17, Period18, Period19,
		// Options panel (SettingsController): options, their groups and the navigation steps.
		Simple, AutomaticDetection, SResponsive, MResponsive, LResponsive, XLResponsive, AllowNarrowing,
		AddScreenBlockAbove, UsePamphlets, ShowVerifyLinks, RegenerateNavigation, ShowForbiddenActions,
		DFS, BFS, HA, UCS, A, A11h1, A11h2, A11h3, A12h1, A12h2, A13h1, A13h2, A13h3, A14h1,
		ShowNumberingPath, UseSubnodes, UsePrebuiltPath,
		NTR, NR, NDFS, NBFS, NHA, NUCS, NA, NA11h1, NA11h2, NA11h3, NA12h1, NA12h2, NA13h1, NA13h2, NA13h3,
		NA14h1, NA14h2, NA14h3, NA15h1,
		StartSearchScreen, CancelOrBackToListButton, SearchCancel, DepartName, Cancel, BackToList,
		NCancel, NShowFrom, NShowFromDept, NShowFromName, NShowFromFloor, NShowFromBuilding,
		NShowRemainingTimeInSpace, NShowRemainingTimeToComplete, NShowDeeperInfo, NDone, NContinue,
		Initialize, NInitializeStart, BackToStart, DNavigateTo, DAtStart, DAtEnd, StartPosition,
		StartPositionNorth, StartPositionEast, StartPositionSouth, StartPositionWest, EndPosition,
		EndPositionNorth, EndPositionEast, NChangePosition,
	}
}
