namespace DalraVel
{
	/// <summary>
	/// A display of a clip scene through the wrapper it is shown in; a renderer's stand-in: it draws nothing.
	/// </summary>
	public class ClipDisplay
	{
		public ClipDisplay(RenderWrapper wrapper)
		{
		}
	}
}
