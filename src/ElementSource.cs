namespace DalraVel
{
	/// <summary>
	/// The model of an element on the screen: its id, title, how it keeps its size (Kind), its orientation, bounds, whether it has a background,
	/// and its layer.
	/// </summary>
	public class ElementSource
	{
		public string Id;
		public string Title;
		public TimeInForce Kind;
		public InputEvent Orientation = InputEvent.Horizontal;
		public Bounds Bounds = new Bounds();
		public bool HasBackground;
		public int Layer;

		// ExportTest: whether the element takes touches.
		public bool IsInteractive;
	}
}
