/*
 * Binds an EditorModel to an IVisualHost resolved from the session and keeps the two in step. The
 * constructor creates a SyncControllerBase for model.qcrn, attaches itself to the view and then
 * subscribes to the view's Loaded, Unloaded and Changed events. Loaded swaps the model's
 * orientation and rebuilds the view, Unloaded is raised again as Stopped, and Changed flips
 * model.nfbp. Both MoveBy and SwapOrientation finish with RefreshView, which recomputes the model
 * through rqg before pushing flags to the view. Dispose unsubscribes, logs the binder and disposes
 * the view and connector.
 */
using System;

namespace DalraVel
{
	public class EditorWrapper : IDisposable
	{
		#region Variables
		private EventBinder binder;
		private IRuntimeSession session;
		private EditorModel model;
		private IVisualHost view;
		private SyncControllerBase connector;
		private bool disposed;
		#endregion

		#region Events
		public event EventHandler<EventArgs> Stopped;
		#endregion

		#region Properties
		public object Payload 
		{
			get { return session.Value; } 
		}
		public EditorModel Model
		{
			get { return model; }
		}
		public IVisualHost Inner
		{
			get { return view; }
		}
		public SyncControllerBase Connector
		{
			get { return connector; }
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Leaves every field null; such an instance can still be disposed because Unsubscribe
		/// checks view and Dispose checks binder, view and connector before using them.
		/// </summary>
		public EditorWrapper() { }
		public EditorWrapper(EditorModel model, IRuntimeSession session)
		{
			binder = new EventBinder();
			this.session = session;
			this.model = model;
			connector = new SyncControllerBase(model.qcrn, this.session, true);
			view = this.session.Resolver.Resolve<IVisualHost>();
			// Attach runs before Subscribe, so any event the view raises inside Attach reaches
			// none of this wrapper's handlers.
			view.Attach(this);
			Subscribe();
		}
		#endregion

		#region Methods
		#region Events for Views
		public void Hide()
		{
			// Hide is carried out by the view's Start call; ToggleMode calls it after flipping
			// nfbp.
			view.Start();
		}
		public void MoveBy(double dx, double dy)
		{
			// With nfbp set, movement is along one axis only: the cqhn size grows by the delta and
			// the qcrn offset shrinks by the same amount. For example, dx 10 gives X +10 and
			// Width -10.
			if (model.nfbp)
				if (model.cqhn.rrh.hpgn == Orientation.Horizontal)
				{
					model.cqhn.rrh.hhpn.X += dx;
					model.qcrn.rrh.rnbn.Width -= dx;
				}
				else
				{
					model.cqhn.rrh.hhpn.Y += dy;
					model.qcrn.rrh.rnbn.Height -= dy;
				}
			else
			{
				// Without nfbp the cqhn offset moves on both axes at once and the qcrn size stays
				// unchanged.
				model.cqhn.rrh.hhpn.X += dx;
				model.cqhn.rrh.hhpn.Y += dy;
			}
			// No rebuild here: only offsets and sizes changed, so the view just gets new flags
			// after rqg.
			RefreshView(true, true, false);
		}
		public void RefreshView(bool first, bool second, bool rebuild)
		{
			// rqg runs first on every call, ahead of the optional rebuild and the flag update.
			model.rqg();
			if (rebuild)
			{
				view.Clear();
				Connector.ShowView();
			}
			view.SetFlags(first, second);
		}
		public void SetEnabled(bool enabled)
		{
			view.SetMode(enabled);
		}
		#endregion

		#region Events
		/// <summary>
		/// Each handler is added to the view and recorded in binder under its own name; Unsubscribe
		/// removes it with the same name.
		/// </summary>
		private void Subscribe()
		{
			view.Loaded += qbm;
			binder.mpgp("qbm");
			view.Unloaded += rrm;
			binder.mpgp("rrm");
			view.Changed += brm;
			binder.mpgp("brm");
		}
		private void Unsubscribe()
		{
			if (view != null)
			{
				view.Loaded -= qbm;
				binder.gpgp("qbm");
				view.Unloaded -= rrm;
				binder.gpgp("rrm");
				view.Changed -= brm;
				binder.gpgp("brm");
			}
		}
		#endregion

		#region Events management
		private void qbm(object sender, EventArgs e)
		{
			SwapOrientation();
		}
		private void rrm(object sender, EventArgs e)
		{
			if (Stopped != null)
				Stopped(this, new EventArgs());
		}
		private void brm(object sender, EventArgs e)
		{
			ToggleMode();
		}

		private void SwapOrientation()
		{
			// Flips cqhn's orientation through rbcn, then swaps qcrn's offset coordinates and its
			// size. For example, X 5, Y 20, Width 100, Height 30 become X 20, Y 5, Width 30,
			// Height 100, and the view is then rebuilt.
			model.rbcn(model.cqhn.rrh.hpgn == Orientation.Horizontal ? Orientation.Vertical : Orientation.Horizontal);
			double width = model.qcrn.rrh.hhpn.X;
			double height = model.qcrn.rrh.hhpn.Y;
			model.qcrn.rrh.hhpn.X = height;
			model.qcrn.rrh.hhpn.Y = width;
			double offsetX = model.qcrn.rrh.rnbn.Width;
			double offsetY = model.qcrn.rrh.rnbn.Height;
			model.qcrn.rrh.rnbn.Width = offsetY;
			model.qcrn.rrh.rnbn.Height = offsetX;
			RefreshView(true, true, true);
		}
		private void ToggleMode()
		{
			model.nfbp = !model.nfbp;
			Hide();
		}
		#endregion
		#endregion

		#region Destructor
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The disposed flag makes repeated calls return at once; the finalizer passes false
			// and skips the managed cleanup.
			if (disposed)
				return;

			if (disposing)
			{
				Unsubscribe();
				// binder's pmdp result is logged after Unsubscribe has called gpgp for each
				// handler.
				if (binder != null)
					ErrorLog.mbdm(binder.pmdp());
				if (view != null)
					view.Dispose();
				if (connector != null)
					connector.Dispose();
			}
			disposed = true;
		}

		~EditorWrapper()
		{
			Dispose(false);
		}
		#endregion
	}
}
