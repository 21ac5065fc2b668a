namespace DalraVel
{
	/// <summary>
	/// The app's sync service (TypeMapFactory's ISyncService). It adds no member.
	/// </summary>
	public class SyncService : ISyncService
	{
	}
}
