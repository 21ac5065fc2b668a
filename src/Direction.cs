namespace DalraVel
{
	/// <summary>
	/// A direction: of a move (Up, Down, Left, Right) or of a page turn (Skip rebuilds around the current page).
	/// </summary>
	public enum Direction
	{
		None,
		Up,
		Down,
		Left,
		Right,
		Skip,
		PageBack,
		PageForward,
		higp,
	}
}
