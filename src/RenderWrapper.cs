using System;
using System.Collections.Generic;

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

		// ScreenBase: the parts of a scene screen, each in a slot that its mpfm shows: the heads-up display over the
		// board (bcpn), the left and right panels (bmgp, mppn), the panel that takes the changes in the design view
		// (cbrn), the controls (nrpp: the controller lbpp and the replay's slot lnfp) and the corner tiles (fnnp); the
		// effects that the overlays take their fill (gdlp) and border (hdlp) from; and what the screen's board hands on.
		public Part<Hud> bcpn;
		public Part<PageCachePanel> bmgp, mppn, cbrn;
		public Controls nrpp;
		public List<ResourceSlot> fnnp = new List<ResourceSlot>();
		public Effect gdlp = ContentLoaders.fmf;
		public Effect hdlp = ContentLoaders.hrf;

		public class Part<T>
		{
			public T mpfm;
		}

		public class Controls
		{
			public object lbpp;
			public ReplayPart lnfp;
		}

		/// <summary>
		/// The replay's slot: its presenter updates its view (moves it, measures it again) and its depth.
		/// </summary>
		public class ReplayPart : Part<PresenterBase>
		{
			public void gnqp(bool position, bool recalculate, bool depth)
			{
				var replay = mpfm as DataPlotPresenter;
				if (replay == null)
					return;
				replay.UpdateView(position, recalculate);
				if (depth)
					replay.AssignFormatter();
			}
		}

		/// <summary>
		/// The scene is drawn again (a tap, a long press, the heads-up display shown or hidden).
		/// </summary>
		public void nngm(bool redraw)
		{
			if (redraw)
				Renderer.Refresh();
		}

		/// <summary>
		/// True once the scene has ended: a tap then draws nothing again.
		/// </summary>
		public bool rblp()
		{
			return IsComplete;
		}

		/// <summary>
		/// The restart button: the scene runs again, and its module plays it from the start.
		/// </summary>
		public void gbmp()
		{
			IsComplete = false;
			if (Module != null)
				Module.StartPlayback();
		}

		/// <summary>
		/// A double tap on the board tells of the user's touch.
		/// </summary>
		public void qqgp()
		{
			NotifyInteraction();
		}

		/// <summary>
		/// A drag on the board: in the middle (or no zone) it moves the scene's frame, on an edge or a corner it moves
		/// that edge or those edges; the move is the drag's step times its factor.
		/// </summary>
		public void hfhn(double dx, double dy, double factor, ViewState zone)
		{
			var frame = Model.Layout.Frame;
			dx *= factor;
			dy *= factor;
			if (zone == ViewState.None || zone == ViewState.Center)
			{
				frame.Location.X += dx;
				frame.Location.Y += dy;
				return;
			}
			if (zone == ViewState.Left || zone == ViewState.TopLeft || zone == ViewState.BottomLeft)
			{
				frame.Location.X += dx;
				frame.Size.Width -= dx;
			}
			if (zone == ViewState.Right || zone == ViewState.TopRight || zone == ViewState.BottomRight)
				frame.Size.Width += dx;
			if (zone == ViewState.Top || zone == ViewState.TopLeft || zone == ViewState.TopRight)
			{
				frame.Location.Y += dy;
				frame.Size.Height -= dy;
			}
			if (zone == ViewState.Bottom || zone == ViewState.BottomLeft || zone == ViewState.BottomRight)
				frame.Size.Height += dy;
		}

		/// <summary>
		/// The board is let go: the user's touch is told of.
		/// </summary>
		public void gfhn()
		{
			NotifyInteraction();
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
