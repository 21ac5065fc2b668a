namespace DalraVel
{
	/// <summary>
	/// One option row of an element (SceneNode.Constraints): the Find lookups of SceneNode and
	/// LayoutNode match rows by Status, Category, Label, Tag and InitialStatus; Route is the side the
	/// row was added on.
	/// </summary>
	public abstract class EntityBase
	{
		public PhaseKind Route;
		public ResultCode Status;
		public ResultCode InitialStatus;
		public string Label;
		public ContentKind Category;
		public ContentKind Level;
		public ErrorKind Tag;
	}
}
