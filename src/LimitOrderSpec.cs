namespace DalraVel
{
	/// <summary>
	/// A dial's model in the menu (ChartOrderManager): the dial's model with how long it holds, what sets it off,
	/// whether it is being edited, and the effect it shows: its setup and its handle (angle), frame (value) and
	/// root (opacity) values.
	/// </summary>
	public class LimitOrderSpec : ActionNode
	{
		public TimeInForce Validity;
		public Trigger Trigger;
		public bool IsEdited;
		public SetupInfo Setup;
		public double HandleValue;
		public double FrameValue;
		public double RootValue = 1;
	}
}
