namespace DalraVel
{
	/// <summary>
	/// A display of a gradient scene through the wrapper it is shown in; a renderer's stand-in: it draws nothing.
	/// </summary>
	public class GradientDisplay
	{
		public GradientDisplay(RenderWrapper wrapper)
		{
		}
	}
}
