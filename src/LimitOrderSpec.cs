namespace DalraVel
{
	/// <summary>
	/// The options of a series control: a dial's model, with the state of its label.
	/// </summary>
	public class LimitOrderSpec : ActionNode
	{
		public NodeState LabelState;
	}
}
