namespace DalraVel
{
	/// <summary>
	/// A command of a toolbar, shown as a tile: its text, whether it is checked and enabled. The first commit
	/// calls it Command; that name stays 003's enum (the text tables' languages), so this one is renamed.
	/// </summary>
	public class CommandItem : IDirtyState, ISurfaceOptions
	{
		public bool IsChecked;
		public bool IsEnabled = true;
		public string Text;
		public string Label { get { return Text; } }
		public bool IsDisabled { get { return !IsEnabled; } set { IsEnabled = !value; } }
		public bool IsSelected { get { return IsChecked; } }
		public HandleStyle Badge { get; set; }
		// ChartOrderManager: the bottom badge, and whether either badge changed since the tile last showed it.
		public HandleStyle BottomBadge;
		public bool TopBadgeChanged;
		public bool BottomBadgeChanged;
	}
}
