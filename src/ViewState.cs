namespace DalraVel
{
	/// <summary>
	/// A zone of an area: its centre, one of its four sides or one of its four corners.
	/// </summary>
	public enum ViewState
	{
		None,
		Center,
		Left,
		Top,
		Right,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		// ScreenBase: no zone.
		Default = None,
	}
}
