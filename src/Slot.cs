namespace DalraVel
{
	/// <summary>
	/// A place of a panel in a carousel; Main is the centre.
	/// </summary>
	public enum Slot
	{
		Left,
		Center,
		Right,
		Main = Center,
	}
}
