namespace DalraVel
{
	/// <summary>
	/// The app's notifier (TypeMapFactory's INotifier). It adds no member.
	/// </summary>
	public class Notifier : INotifier
	{
	}
}
