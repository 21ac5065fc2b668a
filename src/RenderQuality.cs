namespace DalraVel
{
	/// <summary>
	/// How an image source is drawn; Line draws it as a thin strip.
	/// </summary>
	public enum RenderQuality
	{
		Normal,
		Line,
		High,
		// 001 widgets: how a toolbar command shows its state.
		toggle,
		check,
		switched,
		option,
		// ChartOrderManager: the role of a menu entry's data (switches, a caption, a live entry).
		Switch,
		SwitchFirst,
		SwitchBoth,
		SwitchEither,
		Caption,
		Live,
		// SearchTest:
		Medium,
		Highest,
	}
}
