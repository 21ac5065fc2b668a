namespace DalraVel
{
	/// <summary>
	/// The app's connectivity (TypeMapFactory's IConnectivity). It adds no member.
	/// </summary>
	public class Connectivity : IConnectivity
	{
	}
}
