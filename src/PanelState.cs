namespace DalraVel
{
	/// <summary>
	/// The state of an entry panel (PanelController).
	/// </summary>
	public class PanelState : HostContext
	{
		public bool IsCollapsed { get; set; }
		public PanelMode Mode { get; set; }
		public bool HasName { get; set; }
		public ModeEntry NameEntry { get; set; }
		public bool HasLink { get; set; }
		public bool HasOption { get; set; }
		public int OptionIndex { get; set; }
		public bool HasFplm { get; set; }
		public string FplmValue { get; set; }
		public string FplmHint { get; set; }
		public bool HasLplm { get; set; }
		public string MplmValue { get; set; }
		public string MplmHint { get; set; }

		/// <summary>
		/// A panel has a name when its name entry names something.
		/// </summary>
		public void Prepare()
		{
			HasName = NameEntry != null && !string.IsNullOrEmpty(NameEntry.Name);
		}
	}
}
