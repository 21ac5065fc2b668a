namespace DalraVel
{
	/// <summary>
	/// What sets a slider's or a dial's order off; None: nothing but the finger.
	/// </summary>
	public enum Trigger
	{
		None,
	}
}
