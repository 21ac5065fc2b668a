namespace DalraVel
{
	/// <summary>
	/// The app's preferences (TypeMapFactory's IPreferences). It adds no member.
	/// </summary>
	public class Preferences : IPreferences
	{
	}
}
