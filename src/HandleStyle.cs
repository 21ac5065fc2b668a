namespace DalraVel
{
	/// <summary>
	/// A badge of a tile; its name is the name of its icon (ContentLoaders.IconPath).
	/// </summary>
	public enum HandleStyle
	{
		None,
		Selected,
		Playing,
		Paused,
		DepthRoot,
		Depth1,
		Depth2,
		Depth3,
		Depth4,
		Depth5,
		Depth6,
		Depth7,
		Depth8,
		Depth9,
		Marked,
		TopLeft,
		TopRight,
		MiddleLeft,
		MiddleRight,
		BottomLeft,
		BottomRight,
		Cancel,
		Confirm,
		Pill,
		Restart,
		northToSouth,
		southToNorth,
		Alert,
	}
}
