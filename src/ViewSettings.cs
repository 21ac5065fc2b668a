namespace DalraVel
{
	/// <summary>
	/// The app's view settings (TypeMapFactory's IViewSettings). It adds no member.
	/// </summary>
	public class ViewSettings : IViewSettings
	{
	}
}
