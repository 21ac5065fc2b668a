namespace DalraVel
{
	/// <summary>
	/// The selected rectangle of an element (Selected) inside the bounds it may take (Current).
	/// </summary>
	public class SelectionState
	{
		public LayoutFrame Selected = new LayoutFrame();
		public Coordinates Current = new Coordinates();

		/// <summary>
		/// Takes new bounds and records where the entry was placed from, under the given tag.
		/// </summary>
		public void UpdateEntry(Coordinates bounds, Dimensions origin, string tag)
		{
			Current = bounds.Clone();
			Selected.Text = bounds.DisplayText;
			Selected.SavedPosition = origin.Clone();
			Selected.Tag = tag;
		}
	}
}
