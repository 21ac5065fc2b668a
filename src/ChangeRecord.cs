namespace DalraVel
{
	/// <summary>
	/// A control of a live panel and its changes: its id, place and kind, the effect it changes (Change), its
	/// picture, caption, title, checked and enabled state, badge, display state and options, and the flags of
	/// what changed since it was last shown.
	/// </summary>
	public class ChangeRecord
	{
		public string Id;
		public int Index;
		public NodeKind Kind;
		public ChangeKind Change;
		public string ImagePath;
		public string Caption;
		public string Title;
		public bool IsChecked;
		public bool IsEnabled = true;
		public HandleStyle Style;
		public NodeState DisplayState = NodeState.Normal;
		public bool Flipped;
		public ArcOptions Options;
		public bool OrderChanged;
		public bool StateChanged;
		public bool TitleChanged;
		public bool StyleChanged;
	}
}
