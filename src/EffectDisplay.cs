namespace DalraVel
{
	/// <summary>
	/// A display of a effect scene through the wrapper it is shown in; a renderer's stand-in: it draws nothing.
	/// </summary>
	public class EffectDisplay
	{
		public EffectDisplay(RenderWrapper wrapper)
		{
		}
	}
}
