namespace DalraVel
{
	/// <summary>
	/// A transform scene shown on the test host: it draws in the host's root frame.
	/// </summary>
	public class TransformWrapper : RenderWrapper
	{
		public TransformWrapper(SceneDescription model, HostContext host) : base(null, model, host.Root)
		{
		}
	}
}
