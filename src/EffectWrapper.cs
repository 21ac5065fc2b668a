namespace DalraVel
{
	/// <summary>
	/// An effect scene shown on the test host: it draws in the host's root frame.
	/// </summary>
	public class EffectWrapper : RenderWrapper
	{
		public EffectWrapper(SceneDescription model, HostContext host) : base(null, model, host.Root)
		{
		}
	}
}
