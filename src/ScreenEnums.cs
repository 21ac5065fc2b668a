namespace DalraVel
{
	/// <summary>
	/// The list shown by the tabbed list screen (ListPresenter).
	/// </summary>
	public enum ListMode
	{
		None, ModeThree, Frequencies, ModeTwo, ModeFour
	}

	public enum PhaseState
	{
		Closed, Open, true_u
	}

	/// <summary>
	/// The active input side of a screen, and the sides an order form offers.
	/// </summary>
	public enum ActiveSide
	{
		None, Romaji, Character, Both
	}

	public enum SideKind
	{
		Sell = 1
	}

	public enum PanelMode
	{
		Default, Primary, Secondary, Extended
	}

	public enum SelectionMode
	{
		Romaji, CharacterOnly
	}

	public enum SelectionMode2
	{
		AtStart, AtEnd, Single
	}

	public enum Choice
	{
		First, Second, Third, Fourth
	}

	public enum ViewLayout
	{
		Hidden
	}

	public enum ButtonRole
	{
		Neutral
	}

	public enum SurfaceMode
	{
		TRIANGLE
	}

	public enum SizeMode
	{
	}

	public enum IWU
	{
		none, genarated
	}

	public enum lppm
	{
		thirdClass = 1
	}

	public enum mppm
	{
		codriver, copilot
	}

	public enum WSU
	{
		picker = 1
	}

	public enum IEU
	{
		codriverWarnings = 1
	}
}
