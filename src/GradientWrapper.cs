namespace DalraVel
{
	/// <summary>
	/// A gradient scene shown on the test host: it draws in the host's root frame.
	/// </summary>
	public class GradientWrapper : RenderWrapper
	{
		public GradientWrapper(SceneDescription model, HostContext host) : base(null, model, host.Root)
		{
		}
	}
}
