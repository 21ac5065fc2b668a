namespace DalraVel
{
	/// <summary>
	/// Where a scene's element (or a clip list) lies: its frame (Bounds).
	/// </summary>
	public class SceneLayout
	{
		public Bounds Frame = new Bounds();
		public Bounds Bounds { get { return Frame; } set { Frame = value; } }
	}
}
