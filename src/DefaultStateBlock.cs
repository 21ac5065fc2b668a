namespace DalraVel
{
	/// <summary>
	/// The state block that a render starts from: the base's, with nothing set.
	/// </summary>
	public class DefaultStateBlock : StateBlock
	{
	}
}
