namespace DalraVel
{
	/// <summary>
	/// What takes updates of its model (a scene screen); no member is called through it.
	/// </summary>
	public interface IUpdatable
	{
	}
}
