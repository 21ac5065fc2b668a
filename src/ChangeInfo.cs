namespace DalraVel
{
	/// <summary>
	/// Handed through the screens to their views and presenters; no screen reads it.
	/// </summary>
	public class ChangeInfo
	{
	}
}
