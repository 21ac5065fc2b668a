namespace DalraVel
{
	/// <summary>
	/// A holder of a layout resource.
	/// </summary>
	public class LayoutHolder : ResourceHolder
	{
	}
}
