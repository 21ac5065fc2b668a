namespace DalraVel
{
	/// <summary>
	/// The kind of a tile: its size (Large, Medium, else small) and its role (a folder tile has no colours); Secondary is a transfer's tile.
	/// </summary>
	public enum HandleKind
	{
		Standard,
		Large,
		Medium,
		Folder,
		Root,
		Item,
		Trail,
		Handle,
		Button,
		Tappable,
		ClampToEdge,
		drawingSynopsys,
		Secondary,
	}
}
