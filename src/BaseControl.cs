namespace DalraVel
{
	/// <summary>
	/// The base of the app's panel controls.
	/// </summary>
	public abstract class BaseControl
	{
	}
}
