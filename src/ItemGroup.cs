namespace DalraVel
{
	// ItemGroup: a group of items; the options panel (002) compares a control's group with the list group.
	public class ItemGroup
	{
		public static readonly ItemGroup List = new ItemGroup();
	}
}
