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
	}
}
