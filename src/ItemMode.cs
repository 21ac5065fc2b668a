namespace DalraVel
{
	/// <summary>
	/// What a menu entry is: an action (a menu of its own kind, or a command), a folder, a link entry, a
	/// header, or a widget that shows its data (a button, a slider, a dial or a chip).
	/// </summary>
	public enum ItemMode
	{
		Action,
		Folder,
		Entry,
		Header,
		Widget,
	}
}
