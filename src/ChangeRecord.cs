namespace DalraVel
{
	/// <summary>
	/// A changed item shown as an image: its kind, picture and caption.
	/// </summary>
	public class ChangeRecord
	{
		public ChangeKind Kind;
		public string ImagePath;
		public string Caption;

		// 001 widgets:
		public NodeState DisplayState = NodeState.Normal;
	}
}
