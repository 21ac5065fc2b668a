namespace DalraVel
{
	/// <summary>
	/// A shape scene shown on the test host: it draws in the host's root frame.
	/// </summary>
	public class ShapeWrapper : RenderWrapper
	{
		public ShapeWrapper(SceneDescription model, HostContext host) : base(null, model, host.Root)
		{
		}
	}
}
