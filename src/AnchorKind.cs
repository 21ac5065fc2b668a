namespace DalraVel
{
	/// <summary>
	/// Where a handle is anchored.
	/// </summary>
	public enum AnchorKind
	{
		Start,
		Center,
		Right,
	}
}
