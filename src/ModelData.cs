namespace DalraVel
{
	/// <summary>
	/// The model of a dial: its display state.
	/// </summary>
	public class ModelData
	{
		public NodeState State;
	}
}
