namespace DalraVel
{
	/// <summary>
	/// What every scene shows of itself: the size of its page (crdp) and the viewport it is seen through.
	/// </summary>
	public class DebugItem
	{
		public Size crdp = new Size();
		public Bounds Viewport = new Bounds();
	}
}
