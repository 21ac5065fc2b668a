namespace DalraVel
{
	/// <summary>
	/// A toolbar pane: a scroll panel holding a strip of items, laid out from its element's model
	/// (SessionBinder is the pane of the app).
	/// </summary>
	public abstract class PaneView
	{
	}
}
