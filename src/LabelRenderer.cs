namespace DalraVel
{
	/// <summary>
	/// What draws a label.
	/// </summary>
	public class LabelRenderer
	{
	}
}
