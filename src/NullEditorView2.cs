/*
 * Implements IVisualHost with no visual behaviour of its own. Attach raises Loaded, Unloaded and
 * Changed once each, in that order, to whatever is subscribed at that moment. Every other method
 * is empty, the object properties return null and GetOpacity returns 0.
 */
using System;

namespace DalraVel
{
	public class NullEditorView2 : IVisualHost, IDisposable
	{
		#region Variables
		bool disposed;
		#endregion

		#region Events
		public event EventHandler<EventArgs> Loaded;
		public event EventHandler<EventArgs> Unloaded;
		public event EventHandler<EventArgs> Changed;
		#endregion

		#region Properties
		/// <summary>
		/// Data ignores assignments and always reads null.
		/// </summary>
		public object Data { get { return null; } set { } }
		public object Owner { get { return null; } }
		public object Root { get { return null; } }
		public object Scope { get { return null; } }
		public IComponentHost Component { get { return null; } }
		#endregion

		#region Methods
		#region Events for Controls
		/// <summary>
		/// The wrapper argument is not used. EditorWrapper calls Attach before Subscribe, so its
		/// own handlers are not yet attached when these events fire.
		/// </summary>
		public void Attach(EditorWrapper wrapper)
		{
			if (Loaded != null)
				Loaded(this, new EventArgs());
			if (Unloaded != null)
				Unloaded(this, new EventArgs());
			if (Changed != null)
				Changed(this, new EventArgs());
		}
		#endregion

		#region Events for Views
		public void Apply(ScreenRect source, ScreenRect target, Visibility state, bool animate)
		{
		}
		public void Clear()
		{
		}
		public void SetFlags(bool first, bool second)
		{
		}
		public void Refresh()
		{
		}
		public void Poll()
		{
		}
		public void Start()
		{
		}
		public void SetMode(bool enabled)
		{
		}
		#endregion

		#region Events for Objects
		public void Enable(DeviceHandle device)
		{
		}
		public void Disable(DeviceHandle device)
		{
		}
		public void Lock()
		{
		}
		public void Unlock()
		{
		}
		public void Load()
		{
		}
		public void Unload()
		{
		}
		/// <summary>
		/// Always 0, whatever SetOpacity was given.
		/// </summary>
		public double GetOpacity()
		{
			return 0;
		}
		public void SetOpacity(double opacity)
		{
		}
		#endregion

		#region Destructor
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the flag changes; repeated calls return early.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			disposed = true;
		}

		~NullEditorView2()
		{
			Dispose(false);
		}
		#endregion
		#endregion
	}
}
