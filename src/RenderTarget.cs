namespace DalraVel
{
	/// <summary>
	/// What a render draws on.
	/// </summary>
	public abstract class RenderTarget
	{
	}
}
