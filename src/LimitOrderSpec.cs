namespace DalraVel
{
	/// <summary>
	/// The control that an input of a scene screen comes from.
	/// </summary>
	public class LimitOrderSpec
	{
	}
}
