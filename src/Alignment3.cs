namespace DalraVel
{
	/// <summary>
	/// Where content sits in a larger frame: one of nine places; Default is the centre.
	/// </summary>
	public enum Alignment3
	{
		Default,
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		Center,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
	}
}
