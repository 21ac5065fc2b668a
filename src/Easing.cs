namespace DalraVel
{
	/// <summary>
	/// How an effect runs: as set up, or reversed (an inverted dial).
	/// </summary>
	public enum Easing
	{
		Normal,
		Reversed,
	}
}
