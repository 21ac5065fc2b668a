namespace DalraVel
{
	/// <summary>
	/// What the screen shows the menu and the overlays on: its main view.
	/// </summary>
	public class ChartContext
	{
		public HybridViewBase MainView;
	}
}
