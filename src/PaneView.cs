namespace DalraVel
{
	/// <summary>
	/// A pane: a scroll panel (PrimaryValue) holding a strip of items (SecondaryValue), placed in a frame
	/// (ItemValue); SessionBinder is the toolbar pane, and a presenter takes a pane as its document.
	/// </summary>
	public abstract class PaneView
	{
		public object ItemValue { get; set; }
		public object PrimaryValue { get; set; }
		public object SecondaryValue { get; set; }

		public abstract void Refresh();
	}
}
