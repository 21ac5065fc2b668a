namespace DalraVel
{
	/// <summary>
	/// A toolbar item that shows a text that depends on the state.
	/// </summary>
	public class DependencyItem : LabelSpec
	{
	}
}
