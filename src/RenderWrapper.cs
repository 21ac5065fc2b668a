using System;

namespace DalraVel
{
	/// <summary>
	/// A scene being shown: its renderer, its model, the styles of its rows (left: current, right: pending), the frame its module draws in and the module itself; it
	/// ends when the module completes it, and tells of the user's touches.
	/// </summary>
	public class RenderWrapper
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

		// ScheduleView: its renderer's settings, and whether a module is playing the scene (rows then leave the user's touches be).
		public PanelSettings Settings
		{
			get { return Renderer.Settings; }
		}

		public bool IsBusy()
		{
			return Module != null && Module.Session.IsRunning;
		}
	}
}
