namespace DalraVel
{
	/// <summary>
	/// A tree entry that is only on or off (MenuBinding.ToggleListItem).
	/// </summary>
	public class IOU : global::ListItem
	{
	}
}
