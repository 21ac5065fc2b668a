namespace DalraVel
{
	/// <summary>
	/// The base of the presenters of a screen's panes.
	/// </summary>
	public abstract class PresenterBase
	{
	}
}
