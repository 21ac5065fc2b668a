namespace DalraVel
{
	/// <summary>
	/// What every scene shows of itself: its id and title, the size of its page (crdp) and the viewport it is seen through.
	/// </summary>
	public class DebugItem
	{
		public Size crdp = new Size();
		public Bounds Viewport = new Bounds();
		public string Id;
		public string Title;
	}
}
