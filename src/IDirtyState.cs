namespace DalraVel
{
	/// <summary>
	/// The state of an item that a widget shows and marks as changed: how its tile looks (image, kind, colour,
	/// chip, rank, dimmed, blank, transparent, hidden) and, for charts, its colour level (rgcp), caption
	/// (gcmn), orientation (hpgn), direction (rdrn), frame flag (fdnm) and display state (phfm). Items and sources derive from it.
	/// </summary>
	public class IDirtyState
	{
		public bool IsDimmed;
		public int ColorIndex;
		public string ImageName = ContentLoaders.GetDefaultIcon();
		public NodeState State = NodeState.Normal;
		public bool ShowChip;
		public HandleKind Kind;
		public bool IsBlank;
		public bool IsTransparent;
		public string Description;
		public ItemState Rank;
		public bool IsHidden;
		public bool IsDirty;
		public int rgcp;
		public string gcmn;
		public InputEvent hpgn;
		public ItemKind2 rdrn;
		public bool fdnm;
		public NodeState phfm = NodeState.Normal;
	}
}
