namespace DalraVel
{
	/// <summary>
	/// The registration service under the name its host gives it (see ModelObserver).
	/// </summary>
	public class PeerRegistry : ModelObserver
	{
	}
}
