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
		// SearchTest:
		Medium,
		Highest,
	}
}
