namespace DalraVel
{
	/// <summary>
	/// A label that the results screen generates for a rank or crew row.
	/// </summary>
	public class gbfm : LabelItem
	{
	}
}
