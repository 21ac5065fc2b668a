namespace DalraVel
{
	/// <summary>
	/// An orientation or a press state; the upper-case and prefixed names are the same orientations, Rotated the vertical one.
	/// </summary>
	public enum InputEvent
	{
		None,
		Horizontal,
		Vertical,
		Pressed,
		Released,
		Radial,
		P1,
		horizontal = Horizontal,
		vertical = Vertical,
		HORIZ = Horizontal,
		VERTIC = Vertical,
		agHorizontal = Horizontal,
		agVertical = Vertical,
		Rotated = Vertical,
		agNone = None,
	}
}
