namespace DalraVel
{
	/// <summary>
	/// What sets a control's options (a slider's or a dial's order) off: nothing but the finger, its release, or a touch.
	/// </summary>
	public enum Trigger
	{
		None,
		Release,
		Touch,
	}
}
