namespace DalraVel
{
	/// <summary>
	/// The model of a dial: its state (display state, orientation, mode...), the anchor of its handle, the
	/// handle's state and the range of its value.
	/// </summary>
	public class ModelData : IDirtyState
	{
		public AnchorKind Anchor;
		public NodeState HandleState = NodeState.Normal;
		public double Minimum;
		public double Maximum = 1;
	}
}
