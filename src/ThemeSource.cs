namespace DalraVel
{
	/// <summary>
	/// The app's theme source (TypeMapFactory's IThemeSource). It adds no member.
	/// </summary>
	public class ThemeSource : IThemeSource
	{
	}
}
