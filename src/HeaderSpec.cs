namespace DalraVel
{
	/// <summary>
	/// What a row's icon tile shows: a plain, unselected tile with no label, drawn at a quality.
	/// </summary>
	public class HeaderSpec : IDirtyState, ISurfaceOptions
	{
		public string Label { get; set; }
		public bool IsDisabled { get; set; }
		public bool IsSelected { get; set; }
		public HandleStyle Badge { get; set; }

		// ExportTest: whether a page's header shows its title and border, and whether it is visible (its tile not hidden).
		public bool ShowTitle;
		public bool ShowBorder;
		public bool IsVisible { get { return !IsHidden; } set { IsHidden = !value; } }
	}
}
