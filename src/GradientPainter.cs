namespace DalraVel
{
	/// <summary>
	/// What paints a gradient scene through the wrapper it is shown in; a renderer's stand-in: it paints nothing.
	/// </summary>
	public class GradientPainter
	{
		public GradientPainter(RenderWrapper wrapper)
		{
		}
	}
}
