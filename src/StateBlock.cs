namespace DalraVel
{
	/// <summary>
	/// The base of the app's type maps (TypeMapFactory): what the in-app tests hand to the parts they build.
	/// It adds no member.
	/// </summary>
	public abstract class StateBlock
	{
	}
}
