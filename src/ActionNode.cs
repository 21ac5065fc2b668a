namespace DalraVel
{
	/// <summary>
	/// The model of a control that a gesture acts on.
	/// </summary>
	public class ActionNode : ModelData
	{
	}
}
