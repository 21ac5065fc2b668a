namespace DalraVel
{
	/// <summary>
	/// A marker drawn on a widget; its name is the name of its icon.
	/// </summary>
	public enum FormatSpec
	{
		Chip,
		irvp,
		qhdp,
	}
}
