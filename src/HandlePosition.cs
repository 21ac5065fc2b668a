namespace DalraVel
{
	/// <summary>
	/// Where a handle sits on a frame: a corner, the middle of a side, or shared between frames.
	/// </summary>
	public enum HandlePosition
	{
		TopLeft,
		TopRight,
		MiddleLeft,
		MiddleRight,
		BottomLeft,
		BottomRight,
		Shared,
		M,
		Star,
	}
}
