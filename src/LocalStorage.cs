namespace DalraVel
{
	/// <summary>
	/// The app's local storage (TypeMapFactory's IStorage). It adds no member.
	/// </summary>
	public class LocalStorage : IStorage
	{
	}
}
