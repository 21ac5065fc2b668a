namespace DalraVel
{
	/// <summary>
	/// The app's sound service (TypeMapFactory's ISoundService). It adds no member.
	/// </summary>
	public class SoundService : ISoundService
	{
	}
}
