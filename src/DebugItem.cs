namespace DalraVel
{
	/// <summary>
	/// What every scene shows of itself: its id, key and title, the frame of its page (crdp), the viewport it is
	/// seen through, where it lies (Layout) and how it is shown; an emergency entry is notified, not selected.
	/// </summary>
	public class DebugItem : IDebugEntry
	{
		public Bounds crdp = new Bounds();
		public Bounds Viewport = new Bounds();
		public string Id;
		public string Key;
		public string Title;
		public SceneLayout Layout = new SceneLayout();
		public NodeState Visibility = NodeState.Normal;
		public bool IsPinned;
		public bool IsEmergency { get; set; }
	}
}
