namespace DalraVel
{
	/// <summary>
	/// A rule of a condition.
	/// </summary>
	public class ConditionRule
	{
	}
}
