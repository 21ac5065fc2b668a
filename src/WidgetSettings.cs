namespace DalraVel
{
	/// <summary>
	/// The user's settings of the widgets (ContentLoaders.Settings): ranks and hints shown, the writing
	/// direction, the opacities of the location view (0.2 to 1).
	/// </summary>
	public class WidgetSettings
	{
		public bool ShowRanks;
		public bool ShowHints = true;
		public OrderKind Language;
		public double FrameOpacity = 1;
		public double ImageOpacity = 1;
		// qcgm: the help page's fit mode (001's ContentLoaders.rfhm.qcgm; rfhm is 002's option flags, qcgm an ItemKind there).
		public OrderKind qcgm = OrderKind.HFIT;
	}
}
