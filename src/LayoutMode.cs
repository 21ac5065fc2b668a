namespace DalraVel
{
	/// <summary>
	/// How a clip list is shown: one clip, a list, a grid, an overlay on the picture, or the selected clip.
	/// </summary>
	public enum LayoutMode
	{
		Single,
		List,
		Grid,
		Overlay,
		Selection,
	}
}
