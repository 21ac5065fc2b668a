namespace DalraVel
{
	/// <summary>
	/// The direction of an item's layout (left to right or right to left), or a control.
	/// </summary>
	public enum ItemKind2
	{
		None,
		agLeftToRight,
		agRightToLeft,
		Control,
	}
}
