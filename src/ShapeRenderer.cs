using System;

namespace DalraVel
{
	/// <summary>
	/// What draws a scene's shapes through the wrapper it is shown in; disposing it lets both go.
	/// </summary>
	public class ShapeRenderer : IDisposable
	{
		public RenderWrapper Wrapper { get; private set; }
		public SceneDescription Scene { get; private set; }

		public ShapeRenderer(RenderWrapper wrapper, SceneDescription scene)
		{
			Wrapper = wrapper;
			Scene = scene;
		}

		public void Dispose()
		{
			Wrapper = null;
			Scene = null;
		}
	}
}
