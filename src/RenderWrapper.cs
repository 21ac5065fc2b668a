using System;

namespace DalraVel
{
	/// <summary>
	/// A scene being shown: its renderer, its model, the styles of its rows (left: current, right: pending), the frame its module draws in and the module itself; it
	/// ends when the module completes it, and tells of the user's touches.
	/// </summary>
	public class RenderWrapper : IDisposable
	{
		public SceneRenderer Renderer;
		public SceneDescription Model;
		public ContainerFrame Frame;
		public ModuleBase Module;
		public bool IsComplete;
		public Effect LeftStyle = ContentLoaders.DefaultLeftStyle;
		public Effect RightStyle = ContentLoaders.DefaultRightStyle;

		public event EventHandler<EventArgs> Completed;
		public event EventHandler<EventArgs> Interacted;

		public RenderWrapper(SceneRenderer renderer, SceneDescription model, ContainerFrame frame)
		{
			Renderer = renderer;
			Model = model;
			Frame = frame;
		}

		public void Complete()
		{
			IsComplete = true;
			if (Completed != null)
				Completed(this, EventArgs.Empty);
		}

		public void NotifyInteraction()
		{
			if (Interacted != null)
				Interacted(this, EventArgs.Empty);
		}

		// GridTest, SummaryTest: a wrapper that is let go stops the module that plays in it.
		public void Dispose()
		{
			if (Module != null)
				Module.Dispose();
			Module = null;
		}
	}
}
