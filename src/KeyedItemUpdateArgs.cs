namespace DalraVel
{
	public class KeyedItemUpdateArgs : ItemUpdateArgs
	{
	}
}
