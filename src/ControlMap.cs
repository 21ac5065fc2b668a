namespace DalraVel
{
	/// <summary>
	/// A screen host whose named labels are set when the screen is built (the entry panel of
	/// PanelController), with the menu target that a menu on it selects into.
	/// </summary>
	public class ControlMap : LayoutHost
	{
		public ControlMap(HostContext context, IRuntimeSession session) : base(context, session)
		{
		}

		public MenuTarget mqdm { get; } = new MenuTarget();

		public LabelItem OutputLabel { get; set; }
		public LabelItem FirstCommandLabel { get; set; }
		public LabelItem SecondCommandLabel { get; set; }
		public LabelItem ThirdCommandLabel { get; set; }
		public LabelItem HeaderTitleLabel { get; set; }
		public LabelItem HeaderSubtitleLabel { get; set; }
		public LabelItem HeaderNoteLabel { get; set; }
		public LabelItem HeaderDetailLabel { get; set; }
		public LabelItem PrimaryLabel { get; set; }
		public LabelItem PrimaryFallbackLabel { get; set; }
		public LabelItem SecondaryLabel { get; set; }
		public LabelItem ExtendedLabel { get; set; }
		public LabelItem ExtendedFallbackLabel { get; set; }
		public LabelItem ExtendedDetailLabel { get; set; }
		public LabelItem ExtendedNoteLabel { get; set; }
	}
}
