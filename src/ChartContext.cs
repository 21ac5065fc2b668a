namespace DalraVel
{
	/// <summary>
	/// What the screen shows the menu and the overlays on: its main view.
	/// </summary>
	public class ChartContext
	{
		public HybridViewBase MainView;

		// ChartOrderManager: the chart's options (its polarity, whether the menu's trail may show), its alerts, and the menu level it shows.
		public class ChartOptions
		{
			public bool IsPositive = true;
			public bool SecondaryEnabled = true;
		}

		public ChartOptions Options = new ChartOptions();
		public System.Collections.Generic.List<string> Alerts = new System.Collections.Generic.List<string>();
		public MenuNode Selected;

		public void Select(MenuNode item)
		{
			Selected = item;
		}
	}
}
