namespace DalraVel
{
	/// <summary>
	/// How a carousel moves from one panel to the next.
	/// </summary>
	public enum TransitionStyle
	{
		Push,
		Cover,
		Fade,
		Zoom,
	}
}
