namespace DalraVel
{
	/// <summary>
	/// The options of a series control.
	/// </summary>
	public class LimitOrderSpec
	{
	}
}
