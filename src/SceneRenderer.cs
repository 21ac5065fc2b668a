namespace DalraVel
{
	/// <summary>
	/// What draws a scene: the Android context that its views are made in.
	/// </summary>
	public class SceneRenderer
	{
		public object Context;

		public SceneRenderer(object context)
		{
			Context = context;
		}
	}
}
