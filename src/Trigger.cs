namespace DalraVel
{
	/// <summary>
	/// What sets a control's options off: nothing but the finger, its release, or a touch.
	/// </summary>
	public enum Trigger
	{
		None,
		Release,
		Touch,
	}
}
