namespace DalraVel
{
	/// <summary>
	/// Where a scene's element lies: its frame.
	/// </summary>
	public class SceneLayout
	{
		public Bounds Frame = new Bounds();
	}
}
