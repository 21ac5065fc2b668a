namespace DalraVel
{
	/// <summary>
	/// A holder of a mask resource.
	/// </summary>
	public class MaskHolder : ResourceHolder
	{
	}
}
