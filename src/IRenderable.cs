namespace DalraVel
{
	/// <summary>
	/// What draws itself on the screen (a scene screen); no member is called through it.
	/// </summary>
	public interface IRenderable
	{
	}
}
