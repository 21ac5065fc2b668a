namespace DalraVel
{
	/// <summary>
	/// The app's haptic service (TypeMapFactory's IHapticService). It adds no member.
	/// </summary>
	public class HapticService : IHapticService
	{
	}
}
