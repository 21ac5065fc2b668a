namespace DalraVel
{
	/// <summary>
	/// The model of a screen host: the lists of the list screen, the group it shows and the node that its
	/// saved values belong to.
	/// </summary>
	public class HostModel
	{
		public IListModel ListModel { get; set; } = new ListModel();
		public int GroupId { get; set; }
		public ExecutionNode CurrentNode { get; set; } = new ExecutionNode();
	}
}
