namespace DalraVel
{
	/// <summary>
	/// The user's settings of the widgets (ContentLoaders.Settings).
	/// </summary>
	public class WidgetSettings
	{
		public bool ShowRanks;
	}
}
