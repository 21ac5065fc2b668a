namespace DalraVel
{
	/// <summary>
	/// The region mark of a corner tile, and its colour style.
	/// </summary>
	public enum ElementStyle
	{
		None,
		Arrows,
		StarIcon,
	}

	public enum DisplayStyle
	{
		Default,
		None,
		Yellow,
	}
}
