namespace DalraVel
{
	/// <summary>
	/// How a change runs: evenly (Linear), forward or reversed, or as printed.
	/// </summary>
	public enum Easing
	{
		Linear,
		Normal,
		Reversed,
		UsePrint,
	}
}
