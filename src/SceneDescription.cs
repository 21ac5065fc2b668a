namespace DalraVel
{
	/// <summary>
	/// The description of a scene: a debug item with its page.
	/// </summary>
	public class SceneDescription : DebugItem
	{
	}
}
