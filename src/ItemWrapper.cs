/*
 * Connects a DocumentModel and a payload object to an IDataSource resolved from the given locator.
 * After attaching to the view it relays the view's events as its own: Updated is raised again as
 * Started, Loaded as Stopped and Failed as Changed, each with this wrapper as sender. The public
 * methods forward straight to the view: Reload goes to SetPaused, SetScale to SetRate, Activate to
 * Open and Deactivate to Close. Dispose unsubscribes, logs the binder and disposes the view.
 */
using System;

namespace DalraVel
{
	public class ItemWrapper : IDisposable
	{
		#region Variables
		private EventBinder binder;
		private object payload;
		private DocumentModel model;
		private IDataSource view;
		private bool disposed;
		#endregion

		#region Events
		public event EventHandler<EventArgs> Started;
		public event EventHandler<EventArgs> Stopped;
		public event EventHandler<EventArgs> Changed;
		#endregion

		#region Properties
		public object Payload
		{
			get { return payload; }
		}
		public DocumentModel Model
		{
			get { return model; }
		}
		public IDataSource Inner
		{
			get { return view; }
		}
		#endregion

		#region Constructor
		public ItemWrapper(DocumentModel model, IServiceLocator locator, object payload)
		{
			binder = new EventBinder();
			this.payload = payload;
			this.model = model;
			view = locator.Resolve<IDataSource>();
			// Attach comes before Subscribe, so events the view raises during Attach are not
			// relayed.
			view.Attach(this);
			Subscribe();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Each handler is recorded in binder by name, and Unsubscribe passes the same names to
		/// gpgp.
		/// </summary>
		private void Subscribe()
		{
			view.Updated += qbm;
			binder.mpgp("qbm");

			view.Loaded += rrm;
			binder.mpgp("rrm");

			view.Failed += brm;
			binder.mpgp("brm");
		}

		private void Unsubscribe()
		{
			view.Updated -= qbm;
			binder.gpgp("qbm");

			view.Loaded -= rrm;
			binder.gpgp("rrm");

			view.Failed -= brm;
			binder.gpgp("brm");
		}
		#endregion

		#region Events management
		private void qbm(object sender, EventArgs e)
		{
			if (Started != null)
				Started(this, new EventArgs());
		}
		private void rrm(object sender, EventArgs e)
		{
			if (Stopped != null)
				Stopped(this, new EventArgs());
		}
		private void brm(object sender, EventArgs e)
		{
			if (Changed != null)
				Changed(this, new EventArgs());
		}
		#endregion

		public void Reload()
		{
			// The parameterless form passes false to SetPaused.
			Reload(false);
		}
		public void Reload(bool paused)
		{
			view.SetPaused(paused);
		}
		public void SetVisible(bool visible)
		{
			view.SetVisible(visible);
		}
		public void SetScale(double rate)
		{
			view.SetRate(rate);
		}

		#region User Input

		public void Activate()
		{
			view.Open();
		}
		public void Deactivate()
		{
			view.Close();
		}
		#endregion

		#region Destructor
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Nothing is null-checked here; the only constructor assigns binder and view before
			// Dispose can run.
			if (!disposed)
			{
				if (disposing)
				{
					Unsubscribe();
					ErrorLog.mbdm(binder.pmdp());
					view.Dispose();
				}
				disposed = true;
			}
		}

		~ItemWrapper()
		{
			Dispose(false);
		}
		#endregion
	}
}
