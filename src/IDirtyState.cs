namespace DalraVel
{
	/// <summary>
	/// The state of an item that a widget shows and marks as changed: how its tile looks (image, tile kind,
	/// colour index, chip, rank, dimmed, blank, transparent, hidden), its display state, its kind and mode
	/// (what a control sets), its orientation, flags, whether it takes touches, its key, pane, caption (and whether that changed),
	/// whether it is suppressed, its quality, and for charts and chips a
	/// caption (gcmn) and whether it has no frame (fdnm). Items, sources and control options derive from it.
	/// </summary>
	public class IDirtyState
	{
		public bool IsDimmed;
		public int ColorIndex;
		public string ImageName = ContentLoaders.GetDefaultIcon();
		public NodeState State = NodeState.Normal;
		public bool ShowChip;
		public HandleKind HandleKind;
		public bool IsBlank;
		public bool IsTransparent;
		public string Description;
		public ItemState Rank;
		public bool IsHidden;
		public bool IsDirty;
		public ItemKind2 Kind;
		public FlipMode Mode;
		public InputEvent Orientation;
		public Flag Flags;
		public bool IsInteractive;
		public string Key;
		public ItemKind2 PaneId;
		public string Caption;
		public bool IsLabelDirty;
		public bool IsSuppressed;
		public RenderQuality Quality;
		public string gcmn;
		public bool fdnm;
		// ConnectionTest: the kind a scene gave the item when it took it (SceneDescription's lqg, lrl, gbl, bdl).
		public TimeInForce rdrn;
		// ChartOrderManager: the name of the data's type.
		public string TypeName { get { return GetType().Name; } }
		// SearchTest, ChartOrderManager (its specs' Validity, Trigger): how long a control's options hold, what sets them off;
		// SearchTest: the codes of its first and second input.
		public TimeInForce Lifetime;
		public Trigger Activation;
		public EventCode PrimaryEvent;
		public EventCode SecondaryEvent;
	}
}
