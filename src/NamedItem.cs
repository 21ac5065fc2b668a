namespace DalraVel
{
	/// <summary>
	/// An item known by its name.
	/// </summary>
	public class NamedItem
	{
		public string Name;
	}
}
