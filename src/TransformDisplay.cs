namespace DalraVel
{
	/// <summary>
	/// A display of a transform scene through the wrapper it is shown in; a renderer's stand-in: it draws nothing.
	/// </summary>
	public class TransformDisplay
	{
		public TransformDisplay(RenderWrapper wrapper)
		{
		}
	}
}
