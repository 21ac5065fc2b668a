namespace DalraVel
{
	/// <summary>
	/// How an effect or a change runs: as set up, or reversed (an inverted dial); evenly (Linear, a scene's colour), or
	/// as printed.
	/// </summary>
	public enum Easing
	{
		Normal,
		Reversed,
		Linear,
		UsePrint,
	}
}
