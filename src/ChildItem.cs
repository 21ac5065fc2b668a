namespace DalraVel
{
	/// <summary>
	/// An item of a settings group.
	/// </summary>
	public class ChildItem
	{
	}
}
