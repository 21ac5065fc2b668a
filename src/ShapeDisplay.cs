namespace DalraVel
{
	/// <summary>
	/// A display of a shape scene through the wrapper it is shown in; a renderer's stand-in: it draws nothing.
	/// </summary>
	public class ShapeDisplay
	{
		public ShapeDisplay(RenderWrapper wrapper)
		{
		}
	}
}
