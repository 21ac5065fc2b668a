namespace DalraVel
{
	/// <summary>
	/// The model of a group.
	/// </summary>
	public class GroupModel
	{
	}
}
