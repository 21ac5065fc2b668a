namespace DalraVel
{
	/// <summary>
	/// A scene shown on the test host: it draws in the host's root frame.
	/// </summary>
	public class SceneWrapper : RenderWrapper
	{
		public SceneWrapper(SceneDescription model, HostContext host) : base(null, model, host.Root)
		{
		}
	}
}
