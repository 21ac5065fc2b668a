namespace DalraVel
{
	/// <summary>
	/// What presents a scene through the wrapper it is shown in (Renderer); disposing it lets the wrapper go.
	/// </summary>
	public class ScenePresenter : System.IDisposable
	{
		public RenderWrapper Renderer;

		public ScenePresenter(RenderWrapper renderer, HostContext host)
		{
			Renderer = renderer;
		}

		public void Dispose()
		{
			Renderer.Dispose();
		}
	}
}
