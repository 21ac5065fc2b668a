/*
 * Implements IDataSource without any data handling. Attach raises Updated, Loaded and Failed once
 * each, in that order, to current subscribers. Data and Label keep whatever is assigned, while the
 * other properties return fixed values or ignore writes, and every remaining method is empty.
 */
using System;

namespace DalraVel
{
	public class NullView : IDataSource, IDisposable
	{
		#region Variables
		bool disposed;
		#endregion

		#region Events
		public event EventHandler<EventArgs> Updated;
		public event EventHandler<EventArgs> Loaded;
		public event EventHandler<EventArgs> Failed;
		#endregion

		#region Properties
		public object Data { get; set; }
		public ButtonRole Clock
		{
			get { return ButtonRole.Neutral; }
		}
		public DocumentModel Context
		{
			// A new DocumentModel is created on every read, so two reads never return the same
			// instance.
			get { return new DocumentModel(); }
		}
		public string Label { get; set; }
		public SizeMode Sink
		{
			// Write-only; the assigned value is dropped.
			set { }
		}
		public object Owner
		{
			get { return null; }
			set { }
		}
		public Alignment Stream
		{
			get { return Alignment.Center; }
		}
		#endregion

		#region Events for Controls
		/// <summary>
		/// ItemWrapper subscribes only after Attach returns, so its Started, Stopped and Changed
		/// events are not raised by these calls.
		/// </summary>
		public void Attach(ItemWrapper wrapper)
		{
			if (Updated != null)
				Updated(this, new EventArgs());
			if (Loaded != null)
				Loaded(this, new EventArgs());
			if (Failed != null)
				Failed(this, new EventArgs());
		}
		public void SetVisible(bool visible)
		{
		}
		public void Start()
		{
		}
		public void SetRunning(bool running)
		{
		}
		public void Refresh()
		{
		}
		public void Reload()
		{
		}
		#endregion

		public void SetPaused(bool paused)
		{
		}
		public void SetRate(double rate)
		{
		}

		#region Events for Objects
		public void Hide()
		{
		}
		public void SetMode(ChangeInfo info)
		{
		}
		#endregion

		#region User Input
		public void Open()
		{
		}
		public void Close()
		{
		}
		public void Unlock()
		{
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
			// Only the flag changes; repeated calls return early.
			if (disposed)
				return;

			disposed = true;
		}

		~NullView()
		{
			Dispose(false);
		}
		#endregion
	}
}
