/*
 * Implements ISessionView and IEventSource with empty members. Commit discards every batch. Attach
 * raises Opened with this object as sender, then Closed, Started and Stopped, each with a newly
 * created ListItem as sender, reaching only handlers already subscribed. The remaining methods do
 * nothing, Owner and Settings return null, and Dispose only sets a flag.
 */
using System;

namespace DalraVel
{
	public class NullMenuController : ISessionView, IEventSource, IDisposable, IRegistrationSink
	{
		#region Variables
		bool disposed;
		#endregion

		/// <summary>
		/// When this object is a MenuBinding's Receiver, the batches it commits end here unused.
		/// </summary>
		public void Commit(ChangeBatch<ListItem> batch)
		{
		}

		#region Events
		public event EventHandler<EventArgs> Opened;
		public event EventHandler<EventArgs> Closed;
		public event EventHandler<EventArgs> Started;
		public event EventHandler<EventArgs> Stopped;
		#endregion

		#region Properties
		public object Owner { get { return null; } }
		public ScreenRect Settings { get { return null; } }
		#endregion

		#region Methods
		#region Events for Controls
		/// <summary>
		/// MenuBinding attaches before it subscribes, so its pbm handler does not see this Opened.
		/// </summary>
		public void Attach(MenuBinding binding)
		{
			if (Opened != null)
				Opened(this, new EventArgs());
			// The sender for these three events is a fresh ListItem, not this controller.
			if (Closed != null)
				Closed(new global::ListItem(), new EventArgs());
			if (Started != null)
				Started(new global::ListItem(), new EventArgs());
			if (Stopped != null)
				Stopped(new global::ListItem(), new EventArgs());
		}
		#endregion

		#region Events for Views
		public void Show()
		{
		}
		public void Hide()
		{
		}
		public void Focus()
		{
		}
		public void Reset()
		{
		}
		public void Refresh()
		{
		}
		public void SetVisible(bool visible)
		{
		}
		public void Minimize()
		{
		}
		public void Maximize()
		{
		}
		public void Restore()
		{
		}
		public void ApplyLayout(ItemSource source)
		{
		}
		#endregion

		#region Events for Objects
		public void Enable()
		{
		}
		public void Disable()
		{
		}
		public void Lock()
		{
		}
		public void Load()
		{
		}
		public void Unload()
		{
		}
		public void Unlock()
		{
		}
		public void Register(ViewArgs args)
		{
		}
		public void Unregister(ViewArgs args)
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
			// Only the flag changes; a second call does nothing.
			if (!disposed)
			{
				disposed = true;
			}
		}

		~NullMenuController()
		{
			Dispose(false);
		}
		#endregion
		#endregion
	}
}
