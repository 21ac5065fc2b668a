namespace DalraVel
{
	/// <summary>
	/// The base of the app's settings objects.
	/// </summary>
	public abstract class SettingsBase
	{
	}
}
