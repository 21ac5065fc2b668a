namespace DalraVel
{
	/// <summary>
	/// The colours the widgets name; NOCOLOR (Transparent) draws nothing. Names that differ only in case or
	/// prefix are the same colour.
	/// </summary>
	public enum NamedColor
	{
		NOCOLOR,
		Black,
		White,
		Gray,
		Red,
		Blue,
		Yellow,
		Accent,
		AccentText,
		BodyText,
		TitleText,
		Neutral,
		Overlay,
		grid,
		Transparent = NOCOLOR,
		black = Black,
		agBlack = Black,
		agWhite = White,
		agGray = Gray,
		accent = Accent,
		// 001 widgets: the ground of a text chip.
		agRectan,
		// ConnectionTest:
		gbc,
		// ExportTest: the colour of a schedule's start and end points.
		Ten,
	}
}
