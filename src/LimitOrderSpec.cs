namespace DalraVel
{
	/// <summary>
	/// A dial's model in the menu (ChartOrderManager) and a series control's options (SearchTest): the dial's model
	/// (how long it holds and what sets it off are its item state's Lifetime and Activation) with whether it is being
	/// edited, the state of its label, and the effect it shows: its setup and its handle (angle), frame (value) and
	/// root (opacity) values.
	/// </summary>
	public class LimitOrderSpec : ActionNode
	{
		public bool IsEdited;
		public NodeState LabelState;
		public SetupInfo Setup;
		public double HandleValue;
		public double FrameValue;
		public double RootValue = 1;
	}
}
