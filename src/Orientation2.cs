namespace DalraVel
{
	/// <summary>
	/// The axis a carousel slides along.
	/// </summary>
	public enum Orientation2
	{
		Horizontal,
		Vertical,
	}
}
