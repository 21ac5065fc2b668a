namespace DalraVel
{
	/// <summary>
	/// A control of a screen, as the screen rules see it: its kind, its key, its visibility and the
	/// flags that the rules set. The rules find it by kind (LayoutHost.GetLabel, GetItem...) and queue it
	/// in a ChangeBatch.
	/// </summary>
	public class ListItem
	{
		public Visibility Visibility { get; set; }
		public Visibility ItemVisibility { get { return Visibility; } set { Visibility = value; } }
		public Visibility Display { get { return Visibility; } set { Visibility = value; } }

		public LabelKind Kind { get; set; }
		public ControlKind nbpp { get; set; }

		public string Key { get; set; }

		/// <summary>
		/// The group of a Plus item and of the items it shows.
		/// </summary>
		public int rdrn { get; set; }
		public bool dhfp { get; set; }
		public bool cgbp { get; set; }
		public bool mgcp { get; set; }
		public Visibility pmhn { get; set; }
		public bool qmhn { get; set; }
		public IWU rlpm { get; set; }
		public int rgcp { get; set; }
		public lppm fqmm { get; set; }
		public ControlKind mbpp { get; set; }
	}
}
