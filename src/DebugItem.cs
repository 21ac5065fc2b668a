namespace DalraVel
{
	/// <summary>
	/// What every scene shows of itself: the size of its page (crdp).
	/// </summary>
	public class DebugItem
	{
		public Size crdp = new Size();
	}
}
