namespace DalraVel
{
	/// <summary>
	/// What a row's icon tile shows: a plain, unselected tile with no label, drawn at a quality.
	/// </summary>
	public class HeaderSpec : ISurfaceOptions, IDirtyState
	{
		public RenderQuality Quality;
		public string ImageName { get; set; } = ContentLoaders.GetDefaultIcon();
		public string Label { get; set; }
		public bool IsDisabled { get; set; }
		public bool IsSelected { get; set; }
		public HandleStyle Badge { get; set; }
		public bool IsDimmed { get; set; }
		public int ColorIndex { get; set; }
		public NodeState State { get; set; } = NodeState.Normal;
		public bool ShowChip { get; set; }
		public HandleKind Kind { get; set; }
		public bool IsBlank { get; set; }
		public bool IsTransparent { get; set; }
		public string Description { get; set; }
		public ItemState Rank { get; set; }
		public bool IsHidden { get; set; }
		public bool IsDirty { get; set; }
	}
}
