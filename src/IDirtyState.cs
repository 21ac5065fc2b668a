namespace DalraVel
{
	/// <summary>
	/// The state of an item that a widget shows and marks as changed.
	/// </summary>
	public interface IDirtyState
	{
		bool IsDimmed { get; }
		int ColorIndex { get; }
		string ImageName { get; }
		NodeState State { get; }
		bool ShowChip { get; }
		HandleKind Kind { get; }
		bool IsBlank { get; }
		bool IsTransparent { get; }
		string Description { get; }
		ItemState Rank { get; }
		bool IsHidden { get; set; }
		bool IsDirty { get; set; }
	}
}
