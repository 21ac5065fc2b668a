namespace DalraVel
{
	/// <summary>
	/// A row that is switched on or off; FindCommand returns the rows of this type.
	/// </summary>
	public class CyclicOption : EntityBase
	{
		public bool IsOn;
	}
}
