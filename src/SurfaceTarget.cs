namespace DalraVel
{
	/// <summary>
	/// A render target on a surface, at a depth; a renderer's stand-in: nothing is drawn on it.
	/// </summary>
	public class SurfaceTarget : RenderTarget
	{
		public SurfaceTarget(object surface, int depth)
		{
		}
	}
}
