namespace DalraVel
{
	/// <summary>
	/// What is known of an item.
	/// </summary>
	public class ItemInfo
	{
	}
}
