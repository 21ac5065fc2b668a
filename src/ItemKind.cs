namespace DalraVel
{
	/// <summary>
	/// The kind of a layout cell (LayoutOptions.Align); part 003 names no member, the screens
	/// (part 002) add theirs here.
	/// </summary>
	public enum ItemKind
	{
	}
}
