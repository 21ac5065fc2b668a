namespace DalraVel
{
	/// <summary>
	/// What takes the user's input (a scene screen); no member is called through it.
	/// </summary>
	public interface IInteractive
	{
	}
}
