namespace DalraVel
{
	/// <summary>
	/// What an element shows on the screen, as a pane: a scroll panel (PrimaryValue, its View) holding a strip
	/// of items (SecondaryValue), placed in a frame (ItemValue, its Container), found by its kind. It is
	/// arranged to its items (RecalculateAll), rebuilt for a new screen size (Rebuild), moved to its model's
	/// place (UpdateLayout) and refreshed. SessionBinder is the toolbar pane and PanelBase the panels' base.
	/// </summary>
	public abstract class PaneView : IDataItem
	{
		public object ItemValue { get; set; }
		public object PrimaryValue { get; set; }
		public object SecondaryValue { get; set; }
		public ItemKind2 Kind { get; set; }

		public HybridViewBase View
		{
			get { return PrimaryValue as HybridViewBase; }
		}

		public ContainerFrame Container
		{
			get { return ItemValue as ContainerFrame; }
			set { ItemValue = value; }
		}

		public abstract void Refresh();
		public abstract void RecalculateAll();
		public abstract void Rebuild(Size size, bool force);
		public abstract void UpdateLayout();
	}
}
