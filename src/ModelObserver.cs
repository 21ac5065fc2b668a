namespace DalraVel
{
	/// <summary>
	/// The service a screen host attaches to: it registers the host with the app's screens
	/// (AppSettings.Hosts), where its session and the main menu find it by key.
	/// </summary>
	public class ModelObserver
	{
		public void Attach(LayoutHost host)
		{
			AppSettings.Hosts.Add(host);
		}
	}
}
