namespace DalraVel
{
	/// <summary>
	/// The model of an item.
	/// </summary>
	public class ItemModel
	{
	}
}
