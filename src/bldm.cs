namespace DalraVel
{
	/// <summary>
	/// A generated container row of the results screen.
	/// </summary>
	public class bldm : ListItem
	{
	}
}
