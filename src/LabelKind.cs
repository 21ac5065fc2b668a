namespace DalraVel
{
	/// <summary>
	/// The kind of a labelled control of a screen (buttons, toggles, labels), by which the screen rules
	/// find it (LayoutHost.GetLabel).
	/// </summary>
	public enum LabelKind
	{
		none,
		ALT, Ask, BBD, BFV, BLD, BSV, BTD, Bid, BrowseMB, BrowseMX, ButtonHelp, ButtonNext, ButtonOkay,
		ButtonProposeNewChar, ButtonResetTutorial, ButtonSubmit, ButtonTryAnother, ButtonUndoSuggestions,
		BuyToggle, CancelSelection, Caption, CbsyasSuggestions, CheckAll, Collapse, Counter, Delay, Delete,
		DetailFooter, DetailHeader, Details, DiscountCount, EYA, EYB, Expand, FLA, FLB, FlagFirst,
		FlagSecond, FlagThird, FooterToggle, Fplm, Frame, FrequenciesTab, HidePanel, LAT, LayoutSelector,
		LimitToggle, Link, Lplm, Margin, MathButton, Mode, ModeFourTab, ModeRadios, ModeThreeTab,
		ModeTwoTab, Name, NextPage, OFI, Option, OptionalEntries, PFI, PageMode, PhaseEnd, PhaseStart,
		Player, Plus, PreviousPage, PrimaryActive, PrimaryEntries, PrimaryIdle, Quick, Repeat,
		ResultPaneAnsweredAnother, ResultPaneAnsweredNoChange, ResultPaneAnsweredReport,
		ResultPaneAnsweredSymbol, ResultPaneAnsweredUnsymbol, ResultPaneBestPathAnswered,
		ResultPaneBestPathCorrect, ResultPaneBestPathDirect, ResultPaneBestPathIncorrect,
		ResultPaneBestPathReport, RomajiInput, SecondaryActive, SecondaryIdle, SelectOff, SelectOn,
		SellToggle, Send, SendAll, SendAlternate, ShowPanel, StatusToggle, Submit, TOP, TextInputChar,
		TextInputDelimiter, TextInputSegment, TextNotFromSegmentWarningChar, TextSuggestionInput,
		TextSuggestionList, TextSuggestionMoreButton, UncheckAll, cb, cbStage, codriverRefresh,
		codriverSurname, competitorNumber, container, copilotNumber, copilotRefresh, dqTime,
		dqTimeDifference, driverGridPosition, driverNumber, driverPenalties, driverSurname, driverWarnings,
		epc, epfs, epl, epp, epps, epq, fName, gridPosition, iso, lName, mcCodriverPoints, mcCodriverRank,
		mcCopilotPoints, mcCopilotRank, nRanks, number, otherCompetitor, otherCompetitorsCount,
		penaltyStr, pgCodriverOff, pgCopilotOff, pgTimeBox, pgTimeStart, pillCodriver, pillCopilot,
		rankView, team, warningsCount
	}
}
