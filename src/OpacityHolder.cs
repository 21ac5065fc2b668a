namespace DalraVel
{
	/// <summary>
	/// A holder of a opacity resource.
	/// </summary>
	public class OpacityHolder : ResourceHolder
	{
	}
}
