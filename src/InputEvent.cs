namespace DalraVel
{
	/// <summary>
	/// An orientation or a press state; the upper-case and prefixed names are the same orientations.
	/// </summary>
	public enum InputEvent
	{
		None,
		Horizontal,
		Vertical,
		Pressed,
		Released,
		Rotated,
		Radial,
		P1,
		horizontal = Horizontal,
		vertical = Vertical,
		HORIZ = Horizontal,
		VERTIC = Vertical,
		agHorizontal = Horizontal,
		agVertical = Vertical,
		agNone = None,
	}
}
